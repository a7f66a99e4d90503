/*
 * Calls each SpecialAttackHandler skill directly on the shared level, checks its effect on the
 * hero, squads and enemies, and then checks that timers undo it. Effects are read through public
 * fields: resistance, speeds, cooldowns, damage values, effect objects and their particle systems.
 * Area skills are tested by moving an enemy three units in front of the hero at the origin and
 * running a frame.
 */
using UnityEngine;
using Xunit;

public class SkillTests : LevelTests
{
    SpecialAttackHandler attacks => Find<SpecialAttackHandler>();

    [Fact]
    public void EachSkillTakesEffectAndIsUndoneAfterItsTimer()
    {
        Health health = hero.GetComponent<Health>();
        FriendlySquad squad = Get<FriendlySquad>("Squad 1");
        Transform harpie = Get<Transform>("Harpie(Clone)");
        // Shower of arrows aims at the hero's target, here the Harpie.
        hero.movement.target = harpie;
        health.currentHealth = 10;
        // Heal fills 10 back up to the maximum of 100. Shield then sets resistance to 0, and
        // Barrier overwrites it with 0.5 while halving skill cooldowns.
        attacks.Heal();
        Assert.Equal(100, health.currentHealth);
        attacks.Shield();
        Assert.Equal(0, health.resistance);
        attacks.Barrier();
        Assert.Equal((0.5f, true), (health.resistance, attacks.skillHandler.doubleLoadSpeed));
        attacks.ShowerOfArrows();
        // The cylinder starts 10 units above the target and plays its particles.
        Assert.Equal(harpie.position + new Vector3(0, 10, 0), attacks.cylinderCollider.transform.position);
        Assert.True(attacks.cylinderCollider.GetComponent<ParticleSystem>().isPlaying);
        attacks.Smash();
        attacks.FireBlast();
        // Damage values: 10 for the cylinder and the triangle, 7 for smash.
        Assert.Equal((10, 7, 10), (attacks.cylinderCollider.GetComponent<DamageOnCollide>().damage,
            attacks.SmashCollider.GetComponent<DamageOnCollide>().damage, attacks.triangelCollider.GetComponent<DamageOnCollide>().damage));
        attacks.Charge();
        attacks.BattleTune();
        // Charge raises hero speed from 4 to 6. Battle tune halves the squad's attack cooldown
        // from 0.5 to 0.25 and raises its damage from 5 to 7.5.
        Assert.Equal((6f, 0.25f, 7.5f), (hero.movement.movementSpeed, squad.attackCooldown, squad.damage));
        attacks.Pickpocket();
        Engine.Run(1);
        // Pickpocket's zone grows over time and is near half scale after a second.
        Assert.InRange(attacks.pickpocket.transform.localScale.x, 0.45f, 0.55f);

        // Five more seconds undo every effect and leave all nine effect objects inactive.
        Engine.Run(5);
        Assert.Equal((1f, false), (health.resistance, attacks.skillHandler.doubleLoadSpeed));
        Assert.False(attacks.cylinderCollider.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal((4f, 0.5f, 5f), (hero.movement.movementSpeed, squad.attackCooldown, squad.damage));
        foreach (GameObject effect in new[] { attacks.healing, attacks.ballCollider, attacks.barrierCollider, attacks.cylinderCollider,
            attacks.SmashCollider, attacks.triangelCollider, attacks.charge, attacks.tune, attacks.pickpocket })
            Assert.False(effect.activeSelf);
    }

    [Fact]
    public void AreaSkillHurtsWhatItTouchesButNotTheHero()
    {
        Health enemy = Get<Health>("Skellington(Clone)");
        // The Skellington, with 10 health, stands 3 units ahead; smash's 7 damage leaves it at 3,
        // while the hero keeps 100.
        enemy.transform.position = new Vector3(0, 0, 3);
        attacks.Smash();
        Engine.Frame();
        Assert.Equal((3f, 100f), (enemy.currentHealth, hero.GetComponent<Health>().currentHealth));
    }

    [Fact]
    public void PickpocketDebuffsAnEnemyInsideAndUndoesItWhenItLeaves()
    {
        EnemySquad enemy = Get<EnemySquad>("Skellington(Clone)");
        EnemyBase enemyBase = enemy.GetComponent<EnemyBase>();
        // Inside the zone the gold drop doubles from 7 to 14, the attack cooldown goes from 1 to
        // 1.5 and the speed halves from 2 to 1.
        enemyBase.goldDrop = 7;
        enemy.transform.position = new Vector3(0, 0, 3);
        attacks.Pickpocket();
        Engine.Frame();
        Assert.Equal((14, 1.5f, 1f), (enemyBase.goldDrop, enemy.attackCooldown, enemy.movementSpeed));
        Assert.True(GameObject.Find("Pickpocket Effect").activeSelf);

        // Moving the enemy out to z = 30 restores all three values.
        enemy.transform.position = new Vector3(0, 0, 30);
        Engine.Frame();
        Assert.Equal((7, 1f, 2f), (enemyBase.goldDrop, enemy.attackCooldown, enemy.movementSpeed));
        // A squad, not an enemy, leaving the zone changes nothing.
        Get<Transform>("Squad 1").position = new Vector3(0, 0, -30);
        Engine.Frame();
        Assert.Equal((7, 1f, 2f), (enemyBase.goldDrop, enemy.attackCooldown, enemy.movementSpeed));
        Engine.Run(2.5f);
    }
}
