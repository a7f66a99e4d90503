/*
 * Enemy entity whose max health is five per level, set at start. Any hit makes it aggressive. On
 * death it gives the player experience equal to its level, adds goldDrop gold, and removes itself
 * from the generator's enemy list, which player targeting searches, before being destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
public class EnemyBase : Entity
{
       public bool aggressive;

       public int goldDrop = 3;

       protected override void Start()
       {
              base.Start();

              health.maxHealth = level * 5;
              health.currentHealth = health.maxHealth;
       }

       public override void Hurt()
       {
              aggressive = true;
       }

       public override void Die()
       {
              FindObjectOfType<PlayerBase>().ChangeExperience(level);

              CurrencyHandler.ChangeGold(goldDrop);

              generator.enemies.Remove(transform);

              Destroy(gameObject);
       }
}
