/*
 * Tests squad combat in a level whose objects are fetched by name: a squad settling into its slot,
 * striking the hero's target once per cooldown, reach by troop type, troopers closing in and
 * returning, and slots orbiting during turns. Most tests first disable Squads 2 and 3 and freeze
 * the hero, so only Squad 1 can deal damage. Each test then places an enemy, often points
 * hero.movement.target at it, advances Engine by frames or seconds and checks positions or health.
 */
using UnityEngine;
using Xunit;

public class SquadTests : LevelTests
{
    /// <summary>
    /// Expression-bodied, so the lookup runs again on every access.
    /// </summary>
    FriendlySquad squad => Get<FriendlySquad>("Squad 1");

    // Only Squad 1 fights; the hero stands, started, with a long reach.
    void HeroStandsWithSquad1Alone()
    {
        GameObject.Find("Squad 2").SetActive(false);
        GameObject.Find("Squad 3").SetActive(false);
        // Zero speed keeps the hero in place, so the distances the tests set stay fixed.
        hero.movement.movementSpeed = 0;
        hero.movement.started = true;
    }

    [Fact]
    public void SquadKeepsToItsSlotThenEngagesTheHerosTargetHoldsTheHeroAndStrikesOncePerCooldown()
    {
        HeroStandsWithSquad1Alone();
        // Placed away from its slot; two seconds must bring it within 0.1 of squadPosition.
        squad.transform.position = new Vector3(-2, 0, -5);
        Engine.Run(2);
        Assert.InRange(Vector3.Distance(squad.transform.position, squad.squadPosition.position), 0, 0.1f);

        Health enemy = Get<Health>("Skellington(Clone)");
        enemy.transform.position = new Vector3(-5, 0, 6);
        // Health of 1000 keeps the enemy alive across the hits counted below.
        enemy.maxHealth = enemy.currentHealth = 1000;
        hero.movement.target = enemy.transform;
        Engine.Frame();
        Assert.False(hero.movement.moveable);
        // A gap of 30 to 31 frames between hits means one strike per cooldown, with one frame of
        // slack.
        Assert.InRange(FramesBetweenHits(enemy), 30, 31);
    }

    [Theory]
    [InlineData(Enum.TroopType.Melee, "Skellington(Clone)", 3.5f, false)]
    [InlineData(Enum.TroopType.Ranged, "Skellington(Clone)", 7.5f, true)]
    [InlineData(Enum.TroopType.Magic, "Skellington(Clone)", 8.5f, false)]
    [InlineData(Enum.TroopType.Melee, "Boss", 3.5f, true)]
    public void SquadStrikesOnlyWithinItsReachByTroopTypeAndAgainstTheBoss(Enum.TroopType type, string target, float distance, bool strikes)
    {
        HeroStandsWithSquad1Alone();
        hero.attackRange = 20;
        squad.ChangeType(type);
        Health health = Get<Health>(target);
        // Offset along z by the given distance: Ranged strikes at 7.5 and Magic misses at 8.5,
        // while Melee at 3.5 misses a Skellington but hits the Boss.
        health.transform.position = squad.transform.position + new Vector3(0, 0, distance);
        hero.movement.target = health.transform;
        float before = health.currentHealth;
        Engine.Frame();
        // Any drop in health within one frame counts as a strike.
        Assert.Equal(strikes, health.currentHealth < before);
    }

    [Fact]
    public void TroopersCloseInPlayAttackingAndDriftBackToTheirSlot()
    {
        Trooper trooper = squad.members[0];
        Animator animator = trooper.melee.GetComponent<Animator>();
        squad.target = Get<Transform>("Skellington(Clone)");
        // Set on the squad directly, without going through the hero's target.
        squad.attacking = true;
        Engine.Run(5);
        Assert.InRange(Vector3.Distance(trooper.transform.position, squad.target.position), 0, 3);
        Assert.True(animator.GetBool("Attacking"));

        squad.attacking = false;
        Engine.Run(5);
        // Compared in local space, since the assertion treats startPosition as the trooper's
        // offset within the squad.
        Assert.InRange(Vector3.Distance(trooper.transform.localPosition, trooper.startPosition), 0, 0.1f);
        Assert.False(animator.GetBool("Attacking"));
    }

    [Fact]
    public void TurningOrbitsTheSlotsRoundTheHero()
    {
        RotateTroops rotate = Find<RotateTroops>();
        Transform slot = Get<Transform>("Slot 1");
        Vector3 start = slot.position;
        rotate.right();
        Engine.Run(1);
        // One second of turning right leaves the slot at its start rotated -20 degrees about the
        // up axis through the world origin.
        Assert.InRange(Vector3.Distance(Quaternion.AngleAxis(-20, Vector3.up) * start, slot.position), 0, 1e-3f);
        rotate.stop();
        rotate.left();
        Engine.Run(1);
        rotate.stop();
        // The extra second after stopping checks that the slots stay put once the equal left turn
        // has undone the right one.
        Engine.Run(1);
        Assert.InRange(Vector3.Distance(start, slot.position), 0, 1e-3f);
    }

    [Fact]
    public void SquadsHoldBackWhileTheTroopsTurn()
    {
        HeroStandsWithSquad1Alone();
        RotateTroops rotate = Find<RotateTroops>();
        rotate.right();
        Engine.Frame();
        Health enemy = Get<Health>("Skellington(Clone)");
        enemy.transform.position = squad.transform.position + new Vector3(0, 0, 2);
        hero.movement.target = enemy.transform;
        Engine.Run(1);
        // Health still 10 means no strike while turning, even two units away.
        Assert.Equal(10, enemy.currentHealth);

        rotate.stop();
        // A tenth of a second after the turn stops is enough for the squad to strike.
        Engine.Run(0.1f);
        Assert.True(enemy.currentHealth < 10);
    }
}
