/*
 * Player entity. Each frame it starts its animator once movement begins and halts movement while
 * an enemy or boss target is inside attackRange. Dying pauses the game through Manager, and each
 * level up raises max health.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerMovement))]
public class PlayerBase : Entity
{
       public PlayerMovement movement;
       public float attackRange = 1;

       public Animator animator;

       /// <summary>
       /// Guards the one-time Start trigger, which fires on the first frame movement.started is
       /// true.
       /// </summary>
       private bool started = false;

       protected override void Update()
       {
              if (!started && movement.started)
              {
                     started = true;
                     animator.SetTrigger("Start");
              }

              if (movement.target != null)
              {
                     float distanceToTarget = Vector3.Distance(transform.position, movement.target.position);

                     // Only enemies and the boss halt the player. For waypoints moveable is left
                     // alone, and PlayerMovement sets it true before taking a new path target.
                     if (movement.target.GetComponent<EnemyBase>() != null
                            || movement.target.GetComponent<Boss>() != null)
                     {
                            if (distanceToTarget < attackRange)
                            {
                                   movement.moveable = false;
                            }
                            else
                                   movement.moveable = true;
                     }
              }
       }

       public override void Hurt()
       {
       }

       public override void Die()
       {
              FindObjectOfType<Manager>().PauseGame();
       }

       public override void LevelUp()
       {
              base.LevelUp();

              // Raises max health by 25% per level and heals by the gain.
              health.ChangeMaxHealth(1.25f);
       }
}
