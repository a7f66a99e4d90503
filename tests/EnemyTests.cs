/*
 * Checks enemies and the boss by driving the Engine frame by frame with Engine.Frame and
 * Engine.Run. The first test builds a small scene by hand; the others start from the shared level
 * built by LevelTests. Static state such as CurrencyHandler.gold outlives a test instance, so each
 * test resets the engine when it is constructed and disposed, and the assembly turns off parallel
 * test runs. Hits are timed by counting frames between health changes, and destruction is checked
 * with Unity-style null comparison after one more frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds its own scene instead of the shared level, so only the objects made here exist and the
/// spawn point's level can be chosen.
/// </summary>
public class EnemyTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this constructor is the per-test setup; gold is
    /// static and would otherwise carry over from an earlier test.
    /// </summary>
    public EnemyTests()
    {
        Engine.Reset();
        CurrencyHandler.gold = 0;
    }

    public void Dispose() => Engine.Reset();

    [Fact]
    public void SpawnedEnemyKilledGivesExperienceAndGoldLeavesTheListAndIsDestroyed()
    {
        var hero = new GameObject("Hero").AddComponent<PlayerBase>();
        hero.movement = hero.GetComponent<PlayerMovement>();
        // Under an inactive parent the template is itself inactive in the hierarchy, so only the
        // copies made from it act during frames.
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        var prefab = new GameObject("Skellington");
        prefab.transform.SetParent(holder.transform, false);
        prefab.AddComponent<EnemySquad>().enemy = prefab.AddComponent<EnemyBase>();
        prefab.AddComponent<CharacterController>();
        var generation = new GameObject("Generation").AddComponent<Generation>();
        generation.enemies = new List<Transform>();
        generation.player = hero;
        generation.skellington = prefab;
        var spawn = new GameObject("Spawn").AddComponent<SpawnPoint>();
        // Twenty units ahead of the hero at the origin, at level 2; the experience and gold
        // asserted after the kill are for this level.
        spawn.transform.position = new Vector3(0, 0, 20);
        spawn.level = 2;

        // After two frames the spawn point holds its enemy, and the generator lists exactly that
        // one enemy.
        Engine.Frame();
        Engine.Frame();
        Transform enemy = spawn.enemy;
        Assert.Equal(new List<Transform> { enemy }, generation.enemies);
        Health health = enemy.GetComponent<Health>();
        // One hit that does not kill is enough to make the enemy aggressive.
        health.ModifyHealth(-4);
        Assert.True(enemy.GetComponent<EnemyBase>().aggressive);
        // The loop runs while health is zero or more, so death needs health strictly below zero,
        // the same threshold the hero tests check.
        while (health.currentHealth >= 0)
            health.ModifyHealth(-4);

        Assert.Equal(2, hero.experience);
        Assert.Equal(3, CurrencyHandler.gold);
        Assert.Empty(generation.enemies);
        // Right after dying the enemy is still a live object; it compares equal to null, Unity's
        // test for a destroyed object, only after one more frame.
        Assert.False(enemy == null);
        Engine.Frame();
        Assert.True(enemy == null);
    }
}

public class SpawnAndBossTests : LevelTests
{
    /// <summary>
    /// Each row pairs an enemy type with the clone name and attack range its spawn should have.
    /// </summary>
    [Theory]
    [InlineData(Enum.EnemyType.Skellington, "Skellington(Clone)", 1)]
    [InlineData(Enum.EnemyType.Elemental, "Elemental(Clone)", 2)]
    [InlineData(Enum.EnemyType.Harpie, "Harpie(Clone)", 5)]
    [InlineData(Enum.EnemyType.Ratling, "Ratling(Clone)", 1)]
    public void SpawnPointMakesItsTypesEnemyWithItsLevelAndRange(Enum.EnemyType type, string name, float range)
    {
        SpawnPoint spawn = Get<SpawnPoint>("Point 1");
        spawn.enemyType = type;
        // A frame after Spawn lets the new enemy start before its links to the hero and the
        // generator are checked.
        spawn.Spawn();
        Engine.Frame();

        EnemySquad enemy = spawn.enemy.GetComponent<EnemySquad>();
        Assert.Equal(name, spawn.enemy.name);
        Assert.Equal(spawn.transform.position, spawn.enemy.position);
        Assert.Equal(range, enemy.attackRange);
        Assert.Same(enemy.GetComponent<EnemyBase>(), enemy.enemy);
        Assert.Equal(10, enemy.GetComponent<Health>().maxHealth);
        Assert.Same(hero, enemy.player);
        Assert.Same(spawn.generator, enemy.enemy.generator);
        Assert.Equal(3, spawn.generator.enemies.Count);
        Assert.Contains(spawn.enemy, spawn.generator.enemies);
    }

    [Fact]
    public void EnemyAggroesWithinItsDistanceForGoodClosesInAndStrikesOncePerCooldown()
    {
        EnemyBase enemy = Get<EnemyBase>("Skellington(Clone)");
        // The hero moves one unit along z between frames and aggro turns on only at the second
        // position, which pins the aggro distance between the two gaps.
        hero.transform.position = new Vector3(0, 0, 9.5f);
        Engine.Frame();
        Assert.False(enemy.aggressive);
        hero.transform.position = new Vector3(0, 0, 10.5f);
        Engine.Frame();
        Assert.True(enemy.aggressive);

        // Back at the origin the enemy stays aggressive, and after two seconds it has closed in to
        // a z between 10 and 19.
        hero.transform.position = Vector3.zero;
        Engine.Run(2);
        Assert.True(enemy.aggressive);
        Assert.InRange(enemy.transform.position.z, 10, 19);
        // Half a unit away the enemy can strike; 60 to 61 frames between hits matches the
        // Skellington's attack cooldown of 1 checked in the skill tests, at 60 frames a second.
        hero.transform.position = enemy.transform.position - new Vector3(0, 0, 0.5f);
        Assert.InRange(FramesBetweenHits(hero.GetComponent<Health>()), 60, 61);
    }

    [Fact]
    public void BossWalksThePathFromBossStartAndPlaysEndAtTheLastPoint()
    {
        // Setting started directly skips StartRunning; after one frame the boss heads for Point 1.
        BossMovement boss = Get<BossMovement>("Boss");
        boss.started = true;
        Engine.Frame();
        Assert.Equal("Point 1", boss.target.name);

        // Twenty seconds take the boss to the end of its path: it has no target left, stands
        // within one unit of Point 5 and has the End animator flag set.
        Engine.Run(20);
        Assert.True(boss.target == null);
        Assert.InRange(Vector3.Distance(boss.transform.position, Get<Transform>("Point 5").position), 0, 1);
        Assert.True(boss.GetComponent<Animator>().GetBool("End"));
    }

    [Fact]
    public void AggressiveBossChasesAndStrikesTheHeroOncePerCooldown()
    {
        BossMovement boss = Get<BossMovement>("Boss");
        // Aggressive from the start, the boss hits every 30 to 31 frames, about half a second at
        // 60 frames a second, and keeps within 3 units of the hero.
        boss.aggressive = true;
        Assert.InRange(FramesBetweenHits(hero.GetComponent<Health>()), 30, 31);
        Assert.InRange(Vector3.Distance(boss.transform.position, hero.transform.position), 0, 3);

        // Twenty units away the boss stops attacking; both its own flag and the Attacking animator
        // flag are off.
        hero.transform.position += new Vector3(0, 0, 20);
        Engine.Frame();
        Assert.False(boss.attacking || boss.GetComponent<Animator>().GetBool("Attacking"));

        // With no player assigned, the boss deals no damage over a whole second.
        boss.player = null;
        float health = hero.GetComponent<Health>().currentHealth;
        Engine.Run(1);
        Assert.Equal(health, hero.GetComponent<Health>().currentHealth);
    }

    [Fact]
    public void BossIsDestroyedWhenItsHealthFallsBelowZero()
    {
        // Destruction shows only after the frame, through the Unity-style null comparison.
        Boss boss = Find<Boss>();
        boss.GetComponent<Health>().ModifyHealth(-151);
        Engine.Frame();
        Assert.True(boss == null);
    }
}
