/*
 * Drives a friendly squad that follows the player. Once the player's movement starts, it plays the
 * Start animation once and then copies the player's current target and rotation speed. When the
 * target has Health and is inside the player's attackRange, the squad turns to it, halts the
 * player by clearing moveable, and either attacks on cooldown or closes in, with extra reach set
 * by troop type and by the target being the boss. Otherwise it snaps to face its formation slot
 * and walks there. The rotating flag cancels fighting and is cleared at the end of every started
 * frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FriendlySquad : Squad
{
       /// <summary>
       /// Must be assigned before Start, which reads its CharacterController.
       /// </summary>
       public PlayerBase player;

       /// <summary>
       /// While true, the squad skips fighting and heads back to its slot. Update resets it each
       /// started frame, so it has to be set again every frame to last.
       /// </summary>
       public bool rotating;

       /// <summary>
       /// The formation slot the squad walks to when it is not fighting.
       /// </summary>
       public Transform squadPosition;

       public bool started;

       protected override void Start()
       {
              base.Start();

              // Keeps the squad's controller from pushing against the player's.
              Physics.IgnoreCollision(cc, player.GetComponent<CharacterController>());
              // Reapplies the configured troopType so every member refreshes once at spawn.
              ChangeType(troopType);
       }

       protected override void Update()
       {
              base.Update();

              if (player.movement.started)
              {
                     // The started guard makes the Start triggers fire only on the first frame the
                     // player moves, and every child Animator receives them.
                     if (!started)
                     {
                            started = true;
                            foreach (Trooper trooper in members)
                            {
                                   foreach (Animator anim in GetComponentsInChildren<Animator>())
                                   {
                                          anim.SetTrigger("Start");
                                   }
                            }
                     }

                     if (player.movement.target != null)
                     {
                            //so the target changes only when the player's target does
                            target = player.movement.target;

                            // Rotation speed follows the player's whenever the player has a
                            // target.
                            rotationSpeed = player.movement.rotationSpeed;
                     }

                     //when the player rotates
                     if (rotating)
                     {
                            attacking = false;
                     }

                     if (target != null && !rotating)
                     {
                            float distanceToTarget = Vector3.Distance(transform.position, target.position);

                            // Engaging uses the player's attackRange, not the squad's, and needs a
                            // target with Health, so path waypoints send the squad to its slot
                            // instead.
                            if (distanceToTarget < player.attackRange && target.GetComponent<Health>() != null)
                            {
                                   Vector3 targetDirection = target.position - transform.position;
                                   targetDirection.y = 0;
                                   Quaternion targetRotation = Quaternion.LookRotation(targetDirection);

                                   transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed * 5);

                                   // Reset first, so attacking is true only on frames when the
                                   // target is within reach.
                                   attacking = false;
                                   // Clearing moveable stops PlayerMovement from walking while the
                                   // squad fights. PlayerBase.Update may set it again from the
                                   // player's own distance to an enemy or boss target.
                                   player.movement.moveable = false;

                                   // Extra reach by type is 0 for melee and 5 for ranged and
                                   // magic, and a boss target adds 1 more. With attackRange 3, a
                                   // ranged squad strikes a boss from under 9 units.
                                   float addRange = 0;
                                   switch (troopType)
                                   {
                                          case Enum.TroopType.Melee:
                                                 addRange += 0;
                                                 break;
                                          case Enum.TroopType.Ranged:
                                                 addRange += 5;
                                                 break;
                                          case Enum.TroopType.Magic:
                                                 addRange += 5;
                                                 break;
                                   }

                                   if (target.GetComponent<Boss>() != null)
                                          addRange += 1;

                                   // Within reach the squad stands and attacks on cooldown.
                                   // Otherwise it moves along its facing, which the turn above
                                   // steers toward the target.
                                   if (distanceToTarget < attackRange + addRange)
                                   {
                                          attacking = true;
                                          if (currentCooldown <= 0f)
                                          {
                                                 currentCooldown += attackCooldown;
                                                 target.GetComponent<Health>().ModifyHealth(-damage);

                                          }
                                   }
                                   else
                                   {
                                          cc.Move(transform.forward * movementSpeed * Time.deltaTime);
                                   }
                            }
                            else
                            {
                                   Vector3 targetDirection = squadPosition.position - transform.position;
                                   targetDirection.y = 0;
                                   Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
                                   // The rotation is set outright, not slerped, so the squad snaps
                                   // round toward its slot.
                                   transform.rotation = targetRotation;

                                   Vector3 position = transform.position;
                                   Vector3 slotPosition = squadPosition.position;
                                   // Height is zeroed on both points so only horizontal distance
                                   // counts, and inside 0.1 units the squad stays put.
                                   position.y = 0;
                                   slotPosition.y = 0;

                                   if (Vector3.Distance(position, slotPosition) > 0.1f)
                                   {
                                          cc.Move(transform.forward * movementSpeed * Time.deltaTime);
                                   }
                                   attacking = false;
                            }
                     }
                     else
                     {

                            // With no target, the squad returns to its slot the same way as when
                            // out of range.
                            Vector3 targetDirection = squadPosition.position - transform.position;

                            targetDirection.y = 0;
                            Quaternion targetRotation = Quaternion.LookRotation(targetDirection);
                            transform.rotation = targetRotation;
                            Vector3 position = transform.position;
                            Vector3 slotPosition = squadPosition.position;
                            position.y = 0;
                            slotPosition.y = 0;

                            if (Vector3.Distance(position, slotPosition) > 0.1f)
                            {
                                   cc.Move(transform.forward * movementSpeed * Time.deltaTime);
                            }
                            attacking = false;
                     }
                     // Cleared each started frame, so rotating lasts only until this point.
                     rotating = false;
              }
       }
}
