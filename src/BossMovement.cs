/*
 * Drives the boss each frame in one of two modes. While not aggressive, it waits for started and
 * then walks the shared Path from index bossStart, turning toward each waypoint and taking the
 * next when within 1 unit. After the last waypoint it fires the animator's End trigger and from
 * then on only turns to face the player base. Once aggressive, a flag PlayerMovement.NewTarget
 * sets, it faces the player, walks at it and hits it on a cooldown inside attackRange. Gravity and
 * cooldown decay run every frame in both modes.
 */
using UnityEngine;

public class BossMovement : MonoBehaviour
{
       public bool started = false;
       public Boss boss;

       public Transform target;

       public float movementSpeed;
       public float rotationSpeed;
       private Vector3 velocity;
       private CharacterController cc;
       public Path path;
       /// <summary>
       /// Index of the next waypoint to take from path.targets. NewTarget is the only place it
       /// grows.
       /// </summary>
       private int currentTarget = 0;
       public PlayerBase player;

       public float attackCooldown = 0.5f;
       /// <summary>
       /// Decreases by frame time in Update. An attack may happen at or below zero, and each attack
       /// adds attackCooldown.
       /// </summary>
       public float currentCooldown = 0f;
       public float damage;
       public float attackRange = 3;
       public bool aggressive = false;
       public bool attacking;

       public bool moveable = true;

       // Start is called before the first frame update
       void Start()
       {
              cc = GetComponent<CharacterController>();
              // Needs path to be assigned. With the default bossStart of 1, the boss skips the
              // first waypoint.
              currentTarget = path.bossStart;
       }

       // Update is called once per frame
       void Update()
       {
              if (aggressive)
              {
                     // Without a player the boss never comes in range and keeps walking.
                     float distanceToPlayer = player != null ? Vector3.Distance(transform.position, player.transform.position) : float.PositiveInfinity;

                     if (player != null)
                     {
                            target = player.transform;
                            Vector3 targetDirection = target.position - transform.position;

                            // Flattening the direction keeps the boss upright, so it turns only
                            // about the vertical axis.
                            targetDirection.y = 0;
                            Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

                            // The slerp factor is deltaTime × rotationSpeed × 5, so with
                            // rotationSpeed 2 at 60 fps about 17% of the remaining angle is
                            // covered each frame.
                            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed * 5);
                     }

                     if (distanceToPlayer < attackRange)
                     {
                            GetComponent<Animator>().SetBool("Attacking", true);
                            attacking = true;
                            // Adding the cooldown instead of setting it keeps any overshoot: at
                            // −0.01 with a 0.5 cooldown, the next hit waits 0.49 seconds.
                            if (currentCooldown <= 0f)
                            {
                                   currentCooldown += attackCooldown;
                                   // Damage goes through the player's Health, so resistance scales
                                   // it, and dropping below zero calls the player's Die.
                                   player.GetComponent<Health>().ModifyHealth(-damage);
                            }
                     }
                     else
                     {
                            GetComponent<Animator>().SetBool("Attacking", false);
                            attacking = false;
                            GetComponent<Animator>().SetBool("Walking", true);
                            // Outside attack range the boss walks along its own facing, which the
                            // turn above steers toward the player.
                            cc.Move(transform.forward * Time.deltaTime * movementSpeed);
                     }
              }
              else
              {
                     if (started)
                     {
                            // With no target and waypoints left, NewTarget picks the next one.
                            if (target == null && currentTarget < path.targets.Count)
                            {
                                   moveable = true;
                                   NewTarget();
                            }
                            else if (target == null)
                            {
                                   // All waypoints are used up, so the boss stays where it is and
                                   // only turns to face the player base.
                                   Vector3 targetDirection = FindObjectOfType<PlayerBase>().transform.position - transform.position;

                                   targetDirection.y = 0;
                                   Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

                                   transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed * 5);
                            }
                            else if (target != null && moveable)
                            {
                                   Vector3 targetDirection = target.position - transform.position;

                                   targetDirection.y = 0;

                                   Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

                                   transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed * 5);
                                   cc.Move(transform.forward * Time.deltaTime * movementSpeed);

                                   Vector3 pos = target.position;
                                   pos.y = transform.position.y;
                                   // Lifting the waypoint to the boss's own height makes this a
                                   // horizontal distance, so a raised or sunken waypoint still
                                   // counts as reached within 1 unit.
                                   if (Vector3.Distance(transform.position, pos) < 1)
                                   {
                                          // currentTarget already points past the current
                                          // waypoint, so reaching the count means the last one is
                                          // done. The End trigger then fires once and target
                                          // becomes null, which sends later frames to the facing
                                          // branch.
                                          if (currentTarget != path.targets.Count)
                                                 NewTarget();
                                          else
                                          {
                                                 target = null;
                                                 GetComponent<Animator>().SetTrigger("End");

                                          }
                                   }
                            }
                     }
              }

              // Gravity builds while airborne and resets on the ground. This vertical move runs in
              // every mode, even before started.
              if (cc.isGrounded)
                     velocity.y = 0;
              else
                     velocity.y += gravity * Time.deltaTime;
              cc.Move(velocity * Time.deltaTime);

              if (currentCooldown > 0f)
                     currentCooldown -= Time.deltaTime;
       }

       private float gravity = -9.81f;


       /// <summary>
       /// No bounds check is made here, so callers must first compare currentTarget with
       /// path.targets.Count.
       /// </summary>
       public void NewTarget()
       {
              target = path.targets[currentTarget];
              currentTarget++;
       }
}
