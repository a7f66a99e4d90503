/*
 * Drives the hero through the shared level: starting the run, the order of targets it walks to,
 * how it picks enemies, levelling, health and death, gold, pausing and the gizmos it draws. Each
 * test gets a freshly built level from LevelTests, advances it with Engine.Frame or Engine.Run,
 * and then reads public fields of the hero, the boss and the squads. Expected numbers follow the
 * level's layout, which the gizmo test shows: spawn boxes at z = 20 and z = 40, and a path from
 * the origin to a marker at z = 60.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : LevelTests
{
    [Fact]
    public void StartRunningSetsOffHeroAndBossOnTheSameFrameAndPlaysStart()
    {
        // StartRunning flags hero and boss at once, but the Start animations show only after a
        // frame; all three animators under Squad 1 play it.
        Get<Boss>("Boss").StartRunning();
        Assert.True(hero.movement.started);
        Assert.True(Get<BossMovement>("Boss").started);

        Engine.Frame();
        Assert.True(hero.animator.GetBool("Start"));
        Assert.Equal(3, Get<FriendlySquad>("Squad 1").GetComponentsInChildren<Animator>().Count(a => a.GetBool("Start")));
    }

    [Fact]
    public void HeroWalksThePointsInOrderTakingSpawnedEnemiesAndEndsOnTheBoss()
    {
        BossMovement boss = Get<BossMovement>("Boss");
        var targets = new List<string>();
        boss.boss.StartRunning();
        // Runs at most 30 seconds of 60 frames and stops as soon as the boss turns aggressive. A
        // target name is recorded only when it differs from the last one, so each stretch toward a
        // target shows once.
        for (int frame = 0; frame < 60 * 30 && !boss.aggressive; frame++)
        {
            Engine.Frame();
            if (hero.movement.target != null && targets.LastOrDefault() != hero.movement.target.name)
                targets.Add(hero.movement.target.name);
        }

        // Waypoints and spawned enemies alternate: Point 0, the first enemy, Point 2, the second
        // enemy, Point 4, then the boss.
        Assert.Equal(new[] { "Point 0", "Skellington(Clone)", "Point 2", "Harpie(Clone)", "Point 4", "Boss" }, targets);
        Assert.Same(hero.transform, boss.target);
        // The character controller stands the hero on flat ground at y = 0, which is why it counts
        // as grounded.
        Assert.Equal(0, hero.transform.position.y);
        Assert.True(hero.GetComponent<CharacterController>().isGrounded);

        // The boss falls while an enemy is still listed: past its last point the hero stands.
        Get<SpawnPoint>("Point 1").Spawn();
        // A 1000-point hit takes the boss below zero; one second later the hero has no target.
        boss.GetComponent<Health>().ModifyHealth(-1000);
        Engine.Run(1);
        Assert.True(hero.movement.target == null);
    }

    [Fact]
    public void HeroTakesTheFirstAggressiveEnemyBeforeTheNextPoint()
    {
        // From the origin the Skellington is nearer, as the closest-target test shows, so picking
        // the Harpie means an aggressive enemy comes before distance.
        Get<EnemyBase>("Harpie(Clone)").aggressive = true;
        hero.movement.started = true;
        Engine.Frame();
        Assert.Equal("Harpie(Clone)", hero.movement.target.name);
    }

    [Fact]
    public void ClosestTargetPicksTheNearestListedEnemy()
    {
        hero.movement.ClosestTarget();
        Assert.Equal("Skellington(Clone)", hero.movement.target.name);
        // At z = 35 the Harpie is the nearer enemy; once the list is empty, the target becomes
        // null.
        hero.transform.position = new Vector3(0, 0, 35);
        hero.movement.ClosestTarget();
        Assert.Equal("Harpie(Clone)", hero.movement.target.name);

        hero.generator.enemies.Clear();
        hero.movement.ClosestTarget();
        Assert.Null(hero.movement.target);
    }

    [Fact]
    public void ExperienceLevelsOnlyAboveTheNeedOneLevelACallCarryingTheRest()
    {
        // Each call gives at most one level, paying the current need and carrying the rest. 5 does
        // not beat a need of 5; 5 + 16 = 21 gives level 2 with 16 left; 16 - 5 = 11 gives level 3
        // with a need of 10; 11 - 10 = 1 gives level 4 with a need of 20.
        hero.ChangeExperience(5);
        Assert.Equal((1, 5, 5), (hero.level, hero.experience, hero.experienceNeeded));
        hero.ChangeExperience(16);
        Assert.Equal((2, 16, 5), (hero.level, hero.experience, hero.experienceNeeded));
        hero.ChangeExperience(0);
        Assert.Equal((3, 11, 10), (hero.level, hero.experience, hero.experienceNeeded));
        hero.ChangeExperience(0);
        Assert.Equal((4, 1, 20), (hero.level, hero.experience, hero.experienceNeeded));
    }

    [Fact]
    public void LevelUpRaisesTheHerosMaxHealthByAQuarterAndHealsTheGain()
    {
        // A quarter on top of a 100 maximum gives 125, and the 25 gained is added to the current
        // 50.
        Health health = hero.GetComponent<Health>();
        health.currentHealth = 50;
        hero.LevelUp();
        Assert.Equal((125f, 75f), (health.maxHealth, health.currentHealth));
    }

    [Fact]
    public void HitsAreScaledByResistanceHealsClampedAndOnlyBelowZeroKillsTheHeroPausingTheGame()
    {
        Health health = hero.GetComponent<Health>();
        health.resistance = 0.5f;
        // At resistance 0.5 a hit of 20 costs 10 and leaves 90; healing 50 stops at the maximum of
        // 100.
        health.ModifyHealth(-20);
        Assert.Equal(90, health.currentHealth);
        health.ModifyHealth(50);
        Assert.Equal(100, health.currentHealth);

        health.resistance = 1;
        // At resistance 1 a hit of 100 leaves exactly 0 and the game keeps running; one more point
        // takes health below zero, and after the next frame the time scale is 0.
        health.ModifyHealth(-100);
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        health.ModifyHealth(-1);
        Engine.Frame();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void GoldIsScaledByTheMultiplierAndRoundedDown()
    {
        // 3 × 1.5 = 4.5, rounded down to 4. The static multiplier is put back before asserting
        // because the test constructor resets gold but not the multiplier.
        CurrencyHandler.multiplier = 1.5f;
        CurrencyHandler.ChangeGold(3);
        CurrencyHandler.multiplier = 1;
        Assert.Equal(4, CurrencyHandler.gold);
    }

    [Fact]
    public void PauseFreezesTheRunAndResumeRestartsIt()
    {
        Manager manager = Find<Manager>();
        Find<Boss>().StartRunning();
        // Paused before any frame, the hero stays at the origin for a second; after resuming, a
        // second at movement speed 4 carries it past z = 3.
        manager.PauseGame();
        Engine.Run(1);
        Assert.Equal(Vector3.zero, hero.transform.position);

        manager.ResumeGame();
        Engine.Run(1);
        Assert.Equal(1, Time.timeScale);
        Assert.True(hero.transform.position.z > 3);
    }

    [Fact]
    public void GizmosMarkTheMarkerTheSpawnPointsAndTheHerosPath()
    {
        // Gizmos.drawn holds each shape as its kind, its position or line start, its size or line
        // end, and its colour. The marker at z = 60 gets a half-transparent cube and a wire cube,
        // the spawn points get 5 by 2 by 5 boxes, and the path is red at its first segment and
        // green at its last.
        Engine.DrawGizmos();
        var marker = new Vector3(0, 0, 60);
        Assert.Contains(("cube", marker, new Vector3(1, 2, 1), new Color(0, 1, 0, 0.5f)), Gizmos.drawn);
        Assert.Contains(("wire cube", marker, new Vector3(1, 2, 1), Color.green), Gizmos.drawn);
        Assert.Contains(("cube", new Vector3(0, 0, 20), new Vector3(5, 2, 5), new Color(1, 1, 0, 0.5f)), Gizmos.drawn);
        Assert.Contains(("wire cube", new Vector3(0, 0, 40), new Vector3(5, 2, 5), new Color(1, 1, 0, 1)), Gizmos.drawn);
        Assert.Contains(("line", Vector3.zero, new Vector3(0, 0, 10), Color.red), Gizmos.drawn);
        Assert.Contains(("line", new Vector3(0, 0, 50), new Vector3(0, 0, 60), Color.green), Gizmos.drawn);
    }
}
