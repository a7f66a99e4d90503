/*
 * Controls an enemy squad on top of Squad's gravity and cooldown. Each frame it measures its
 * distance to the player. Coming within aggroDistance, or its EnemyBase being hit, makes it
 * aggressive, and it then turns toward the player, moves forward outside attackRange and strikes
 * on the cooldown inside it. Aggression is never cleared here, so the chase goes on even after the
 * player leaves aggroDistance.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemySquad : Squad
{

       public EnemyBase enemy;
       public float aggroDistance = 5f;
       public PlayerBase player;

       // Start is called before the first frame update
       protected override void Start()
       {
              base.Start();
              // Replaces any player set earlier, such as by SpawnPoint, with the PlayerBase found
              // in the scene.
              player = FindObjectOfType<PlayerBase>();
       }

       // Update is called once per frame
       protected override void Update()
       {
              base.Update();

              float distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);

              if (distanceToPlayer < aggroDistance)
              {
                     enemy.aggressive = true;
              }

              if (enemy.aggressive)
              {
                     target = player.transform;
                     Vector3 targetDirection = target.position - transform.position;
                     targetDirection.y = 0;

                     Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

                     transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed * 5);

                     if (distanceToPlayer < attackRange)
                     {
                            attacking = true;
                            if (currentCooldown <= 0f)
                            {
                                   currentCooldown += attackCooldown;
                                   // The hit goes through the player's Health, so the player's
                                   // resistance scales it.
                                   player.GetComponent<Health>().ModifyHealth(-damage);

                            }
                     }
                     else
                     {
                            // This step sets the transform directly rather than moving through the
                            // CharacterController, so colliders do not stop it. Squad.Update still
                            // applies gravity through the controller.
                            transform.position += transform.forward * Time.deltaTime * movementSpeed;
                     }
              }
       }
}
