/*
 * Ordered waypoints walked by the player and the boss, with the boss starting at bossStart.
 */
using System.Collections.Generic;
using UnityEngine;

public class Path : MonoBehaviour
{
       public List<Transform> targets;
       public int bossStart = 1;
}
