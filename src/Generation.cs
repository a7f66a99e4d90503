/*
 * Shared registry of the enemy prefabs used by SpawnPoint and of the live enemies that spawns add,
 * deaths remove and player targeting reads. At start it becomes the player's generator.
 */
using System.Collections.Generic;
using UnityEngine;

public class Generation : MonoBehaviour
{
       public List<Transform> enemies;

       public GameObject skellington;
       public GameObject elemental;
       public GameObject harpies;
       public GameObject ratling;

       public PlayerBase player;

       // Start is called before the first frame update
       void Start()
       {
              player.generator = this;
       }
}
