/*
 * Base for everything that has Health. It caches the required Health component at start and keeps
 * level and experience. Subclasses decide what Hurt and Die do, and Health calls them on damage.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Health))]

public abstract class Entity : MonoBehaviour
{
       public Health health;

       public Generation generator;

       public int level = 1;
       public int experience = 0;
       public int experienceNeeded = 5;

       public abstract void Hurt();

       public abstract void Die();

       protected virtual void Start()
       {
              health = GetComponent<Health>();
       }

       protected virtual void Update()
       {
       }
       public void ChangeExperience(int modifier)
       {
              experience += modifier;

              // Experience must exceed the need, and each call gains at most one level. With 5
              // needed, gaining 5 does not level up, while gaining 12 gives one level and leaves
              // 7.
              if (experience > experienceNeeded)
              {
                     experience -= experienceNeeded;
                     LevelUp();
              }
       }

       public virtual void LevelUp()
       {     
              // The new need uses the level before the increment: leaving level 1 sets 5, level 2
              // sets 10, and level 3 sets 20.
              experienceNeeded = 5 * (int)Math.Pow(2, level - 1);

              level++;
       }
}
