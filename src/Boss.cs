/*
 * Sets up the boss at start by caching its movement and controller. It also turns off collisions
 * between its controller and each squad found at that moment that has a controller, including
 * every trooper in those squads. StartRunning begins the run for both boss and player.
 */
using UnityEngine;

public class Boss : Entity
{
       protected override void Start()
       {
              base.Start();

              movement = GetComponent<BossMovement>();
              cc = GetComponent<CharacterController>();

              foreach (Squad squad in FindObjectsOfType<Squad>())
              {
                     if (cc != null && squad.cc != null)
                     {
                            Physics.IgnoreCollision(cc, squad.cc, true);

                            foreach (Trooper trooper in squad.members)
                            {
                                   Physics.IgnoreCollision(cc, trooper.GetComponent<CharacterController>(), true);
                            }
                     }
              }
       }

       CharacterController cc;
       public BossMovement movement;

       public override void Die()
       {
              Destroy(gameObject);
       }

       public override void Hurt()
       {

       }

       public void StartRunning()
       {
              // Both flags are read in the movement scripts' Update. Until they are set, the boss
              // only falls under gravity and the player is not moved at all.
              GetComponent<BossMovement>().started = true;
              FindObjectOfType<PlayerMovement>().started = true;
       }
}
