/*
 * Moves the player along the Path once started. With no target, it first takes any aggressive
 * enemy from the generator's list, or else the next path entry, where a spawn point is swapped for
 * the enemy it spawned. Taking the final entry makes the boss the target and turns it aggressive
 * toward the player. With a target and moveable set, it steers toward the target, and reaching a
 * non-enemy point within 1 unit moves on the same way. Enemy targets stay until destroyed, which
 * makes the target compare as null, while PlayerBase and FriendlySquad clear moveable during the
 * fight.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
       public bool started = false;
       public PlayerBase player;

       public Transform target;

       public float movementSpeed;
       public float rotationSpeed;
       private Vector3 velocity;
       private CharacterController cc;
       public Path path;
       /// <summary>
       /// Index of the next path entry. NewTarget increases it and stops at path.targets.Count.
       /// </summary>
       private int currentTarget = 0;
       public bool moveable = true;

       // Start is called before the first frame update
       void Start()
       {
              cc = GetComponent<CharacterController>();
       }

       // Update is called once per frame
       void Update()
       {
              if (started)
              {
                     if (target == null)
                     {
                            // Targeting runs only while enemies remain or a boss exists, and with
                            // neither the player stands still.
                            if (player.generator.enemies.Count > 0 || FindObjectOfType<Boss>() != null)
                            {
                                   foreach (Transform enemy in player.generator.enemies)
                                   {
                                          // The first aggressive enemy in list order wins over the
                                          // path. The return also skips this frame's gravity step.
                                          if (enemy.GetComponent<EnemyBase>().aggressive)
                                          {
                                                 target = enemy;
                                                 return;
                                          }
                                   }

                                   // Resets moveable, which PlayerBase or FriendlySquad may have
                                   // cleared during the last fight.
                                   moveable = true;
                                   NewTarget();
                            }
                     }
                     else if (target != null && moveable)
                     {
                            Vector3 targetDirection = target.position - transform.position;

                            targetDirection.y = 0;

                            Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

                            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed * 5);
                            cc.Move(transform.forward * Time.deltaTime * movementSpeed);

                            // Reaching uses full 3D distance and applies only to non-enemy
                            // targets. An enemy target is kept until it is gone or replaced
                            // through ClosestTarget or NewTarget.
                            if (Vector3.Distance(transform.position, target.position) < 1
                                   && target.GetComponent<EnemyBase>() == null)
                            {
                                   foreach (Transform enemy in player.generator.enemies)
                                   {
                                          if (enemy.GetComponent<EnemyBase>().aggressive)
                                          {
                                                 target = enemy;
                                                 return;
                                          }
                                   }
                                   NewTarget();
                            }
                     }

                     // Gravity applies only while started, so before that the player's controller
                     // is not moved at all.
                     if (cc.isGrounded)
                            velocity.y = 0;
                     else
                            velocity.y += gravity * Time.deltaTime;
                     cc.Move(velocity * Time.deltaTime);
              }
       }

       /// <summary>
       /// Picks the nearest listed enemy within 10000 units, ignoring aggression. With an empty
       /// list, target becomes null.
       /// </summary>
       public void ClosestTarget()
       {
              float distance = 10000f;
              Transform closestTarget = null;

              foreach (Transform enemy in player.generator.enemies)
              {
                     float distanceToTarget = Vector3.Distance(transform.position, enemy.position);
                     if (distanceToTarget < distance)
                     {
                            distance = distanceToTarget;
                            closestTarget = enemy;
                     }
              }
              target = closestTarget;
       }

       public void NewTarget()
       {
              // Past the last point the target is kept: the boss, or null once it is gone.
              if (currentTarget >= path.targets.Count)
                     return;

              target = path.targets[currentTarget];

              // A spawn point is replaced by its spawned enemy, so the player heads for the enemy
              // itself.
              if (target.GetComponent<SpawnPoint>() != null)
              {
                     target = target.GetComponent<SpawnPoint>().enemy;
              }

              currentTarget++;

              // Taking the last entry switches straight to the boss. With three entries, the third
              // call makes the boss the target instead of the third point, and a Boss must exist
              // at that moment.
              if(currentTarget >= path.targets.Count)
              {
                     target = FindObjectOfType<Boss>().transform;
                     target.GetComponent<Boss>().movement.aggressive = true;
                     // The boss is made aggressive and aimed at the player, which takes it off its
                     // own path walk.
                     target.GetComponent<Boss>().movement.target = player.transform;
              }
       }

       private float gravity = -9.81f;

       void OnDrawGizmos()
       {
              if (path.targets.Count > 0)
              {
                     // Draws a red line to the entry being worked on, which is the one before
                     // currentTarget or the first if none has been taken. Green lines join the
                     // path entries in order.
                     int currentlyFocused = currentTarget - 1;
                     if (currentlyFocused < 0)
                            currentlyFocused = 0;

                     Gizmos.color = Color.red;
                     Gizmos.DrawLine(transform.position, path.targets[currentlyFocused].position);

                     Gizmos.color = Color.green;
                     for (int i = 0; i < path.targets.Count - 1; i++)
                            Gizmos.DrawLine(path.targets[i].position, path.targets[i + 1].position);
              }
       }
}
