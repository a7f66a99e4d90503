/*
 * Nested enumerations naming the enemy kinds and the troop attack styles.
 */
using UnityEngine;

public class Enum : MonoBehaviour
{
    public enum EnemyType
    {
        Skellington, Elemental, Harpie, Ratling
    }

    public enum TroopType
    {
        Melee, Magic, Ranged
    }
}
