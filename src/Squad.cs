/*
 * Base for friendly and enemy squads. It holds combat stats, the target and the members, and each
 * frame it ticks the attack cooldown and applies gravity through the CharacterController. At start
 * it turns off collisions between this squad and its members on one side, and each friendly squad
 * with a controller, that squad's members and the boss on the other. ChangeType and SelectClass
 * push a new troop type or class to every member.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Squad : MonoBehaviour
{
       public List<Trooper> members;

       /// <summary>
       /// Default reach. SpawnPoint overwrites it for enemies, and FriendlySquad adds troop-type
       /// reach on top.
       /// </summary>
       public float attackRange = 3;
       public float damage = 30;

       public float attackCooldown = 0.5f;
       public bool attacking = false;
       /// <summary>
       /// Decreases in Update by frame time. Attacks add attackCooldown when it is at or below
       /// zero.
       /// </summary>
       public float currentCooldown = 0f;

       public Transform target;

       public float movementSpeed;
       public float rotationSpeed;
       private Vector3 velocity;


       public CharacterController cc;

       public Enum.TroopType troopType;

       public SquadClass squadClass;

       protected virtual void Start()
       {
              cc = GetComponent<CharacterController>();

              // A Boss must exist whenever any FriendlySquad exists at this point, since its
              // controller is looked up inside this loop.
              foreach (FriendlySquad otherSquad in FindObjectsOfType<FriendlySquad>())
              {
                     if (cc != null && otherSquad.cc != null)
                     {
                            Physics.IgnoreCollision(cc, otherSquad.cc, true);
                            foreach (Trooper trooper in members)
                            {
                                   CharacterController character = trooper.GetComponent<CharacterController>();
                                   Physics.IgnoreCollision(character, otherSquad.cc, true);

                                   // The two-argument form also ignores collisions, because its
                                   // flag defaults to true.
                                   Physics.IgnoreCollision(character, FindObjectOfType<Boss>().GetComponent<CharacterController>());
                            }

                            foreach (Trooper trooper in otherSquad.members)
                            {
                                   Physics.IgnoreCollision(cc, trooper.GetComponent<CharacterController>(), true);

                                   foreach (Trooper otherTrooper in members)
                                   {
                                          // Members of both squads are paired all against all, so
                                          // two squads of 4 make 16 calls here.
                                          Physics.IgnoreCollision(otherTrooper.GetComponent<CharacterController>(), trooper.GetComponent<CharacterController>(), true);
                                   }
                            }
                     }
                     Physics.IgnoreCollision(cc, FindObjectOfType<Boss>().GetComponent<CharacterController>());
              }
       }

       float gravity = -9.81f;

       protected virtual void Update()
       {
              if (currentCooldown > 0f)
                     currentCooldown -= Time.deltaTime;

              // Vertical velocity resets on the ground and otherwise grows by −9.81 per second,
              // about −0.16 after one frame at 60 fps.
              if (cc.isGrounded)
                     velocity.y = 0;
              else
                     velocity.y += gravity * Time.deltaTime;

              cc.Move(velocity * Time.deltaTime);
       }

       /// <summary>
       /// FriendlySquad calls this from Start with its configured type, so members refresh once at
       /// spawn.
       /// </summary>
       public void ChangeType(Enum.TroopType type)
       {
              troopType = type;

              foreach (Trooper trooper in members)
              {
                     trooper.UpdateTroop();
              }
       }
       /// <summary>
       /// The class name is passed through unchanged to each member's updateClass.
       /// </summary>
       public void SelectClass(string unit)
       {
              foreach (Trooper trooper in members)
              {
                     trooper.updateClass(unit);
              }
       }
}
