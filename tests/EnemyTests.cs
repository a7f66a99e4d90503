using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests : IDisposable
{
    public EnemyTests() => Engine.Reset();

    public void Dispose() => Engine.Reset();

    [Fact]
    public void SpawnedEnemyKilledGivesExperienceLeavesTheListAndIsDestroyed()
    {
        var hero = new GameObject("Hero").AddComponent<PlayerBase>();
        hero.movement = hero.GetComponent<PlayerMovement>();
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
        spawn.transform.position = new Vector3(0, 0, 20);
        spawn.level = 2;

        Engine.Frame();
        Engine.Frame();
        Transform enemy = spawn.enemy;
        Assert.Equal(new List<Transform> { enemy }, generation.enemies);
        Health health = enemy.GetComponent<Health>();
        while (health.currentHealth >= 0)
            health.ModifyHealth(-4);

        Assert.Equal(2, hero.experience);
        Assert.Empty(generation.enemies);
        Assert.False(enemy == null);
        Engine.Frame();
        Assert.True(enemy == null);
    }
}
