/*
 * Tracks an entity's health and reports to the Entity on the same object. Damage is scaled by
 * resistance, calls Hurt, and calls Die once health goes below zero. Healing is capped at
 * maxHealth, and Start fills health to the maximum.
 */
using UnityEngine;

public class Health : MonoBehaviour
{
       public float maxHealth = 100;
       public float currentHealth;

       /// <summary>
       /// Scales incoming damage only, so 0.5 halves a hit of 10 to 5, while healing is not scaled.
       /// </summary>
       public float resistance = 1;

       private void Start()
       {
              currentHealth = maxHealth;
       }

       public void ChangeMaxHealth(float modifier)
       {
              float previousValue = maxHealth;
              maxHealth *= modifier;

              // Moves health by the change: 100 scaled by 1.25 heals 25, so the missing amount stays
              // the same; a loss is not a hit.
              currentHealth += maxHealth - previousValue;
       }

       public void ModifyHealth(float modifier)
       {
              if (modifier < 0)
              {
                     currentHealth += modifier * resistance;

                     // Death needs health strictly below zero, so landing exactly on zero leaves
                     // the entity alive. Hurt is still called after Die.
                     if (currentHealth < 0)
                     {
                            GetComponent<Entity>().Die();
                     }
                     else if (currentHealth > maxHealth)
                     {
                            currentHealth = maxHealth;
                     }

                     if (modifier < 0)
                     {
                            GetComponent<Entity>().Hurt();
                     }
              }
              else
              {
                     currentHealth += modifier;
                     if (currentHealth > maxHealth)
                     {
                            currentHealth = maxHealth;
                     }
              }
       }
}
