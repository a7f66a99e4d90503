/*
 * Spawns one enemy at this point when the scene starts. The enemyType picks a prefab from the
 * Generation registry and an attack range. The new instance is placed under enemyParent, given the
 * generator, the player and this point's level, and added to the generator's enemy list.
 * PlayerMovement reads the enemy field to target the spawned enemy instead of this point.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
       public Generation generator;
       public Transform enemyParent;
       public Transform enemy;
       public int level = 1;
       public Enum.EnemyType enemyType;

       // Start is called before the first frame update
       void Start()
       {
              generator = FindObjectOfType<Generation>();

              Spawn();
       }

       public void Spawn()
       {
              GameObject prefab = null;
              // Attack range by type is 1 for Skellington and Ratling, 2 for Elemental and 5 for
              // Harpie, and it overwrites the squad's default.
              float range = 0;

              switch (enemyType)
              {
                     case Enum.EnemyType.Skellington:
                            prefab = generator.skellington;
                            range = 1;
                            break;
                     case Enum.EnemyType.Elemental:
                            prefab = generator.elemental;
                            range = 2;
                            break;
                     case Enum.EnemyType.Harpie:
                            prefab = generator.harpies;
                            range = 5;
                            break;
                     case Enum.EnemyType.Ratling:
                            prefab = generator.ratling;
                            range = 1;
                            break;
              }

              // An enemyType outside these cases leaves prefab null, and Instantiate then throws.
              GameObject newEnemy = Instantiate(prefab, transform.position, transform.rotation, enemyParent);

              // The prefab must carry EnemyBase and EnemySquad. Level is set here, before the
              // enemy's own Start uses it for max health.
              newEnemy.GetComponent<EnemyBase>().generator = generator;
              enemy = newEnemy.transform;
              enemy.GetComponent<EnemySquad>().player = generator.player;
              enemy.GetComponent<EnemyBase>().level = level;

              enemy.GetComponent<Squad>().attackRange = range;

              generator.enemies.Add(newEnemy.transform);
       }

       void OnDrawGizmos()
       {
              Gizmos.color = new Color(1, 1, 0, 0.5f);
              // Draws a half-transparent yellow 5 by 2 by 5 box with a solid outline in the
              // editor.
              Gizmos.DrawCube(transform.position, new Vector3(5, 2, 5));

              Gizmos.color = new Color(1, 1, 0, 1);

              Gizmos.DrawWireCube(transform.position, new Vector3(5, 2, 5));
       }
}
