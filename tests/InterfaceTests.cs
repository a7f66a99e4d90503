/*
 * Exercises the level's user interface: picking troop classes into three slots, unlocking classes
 * by tier, changing and describing units, skill buttons and their cooldowns, the upgrade shop, and
 * labels placed in the world. Buttons are read by reflection from fields named with a prefix and a
 * number from 1 to 9, and classes are read through each squad's SquadClass component. Cooldowns
 * are checked on either side of their length with Engine.Run, and shop texts are read after a
 * frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InterfaceTests : LevelTests
{
    /// <summary>
    /// Found through FindObjectOfType on every access.
    /// </summary>
    TroopSelection selection => Find<TroopSelection>();
    SkillHandler skills => Find<SkillHandler>();

    /// <summary>
    /// Reads the public fields prefix1 to prefix9 by reflection and casts each to Button; a missing
    /// field gives null from GetField, and the call then throws.
    /// </summary>
    static bool[] Interactable(object owner, string prefix) =>
        Enumerable.Range(1, 9).Select(i => ((Button)owner.GetType().GetField(prefix + i).GetValue(owner)).interactable).ToArray();

    static string ClassOf(string squad) => Get<SquadClass>(squad).squadClass;

    [Fact]
    public void PickedClassesFillTheSlotsInOrderAndSelectionClosesWhenFull()
    {
        // Three picks fill slots 1 to 3 in order, set each squad's class and slot 3's skill icon,
        // and lock all nine class buttons once no slot is free.
        selection.SelectKnight();
        selection.SelectCleric();
        selection.SelectRanger();
        Assert.Equal((Color.red, Color.blue, Color.green), (selection.selectionImg1.color, selection.selectionImg2.color, selection.selectionImg3.color));
        Assert.Equal(new[] { "Knight", "Cleric", "Ranger" }, new[] { ClassOf("Squad 1"), ClassOf("Squad 2"), ClassOf("Squad 3") });
        Assert.Equal("showerofarrows", skills.btnSkill3.image.sprite.name);
        Assert.DoesNotContain(true, Interactable(selection, "but"));

        // Emptying slot 2 hides its skill button and its squad; GameObject.Find skips inactive
        // objects, so Squad 2 is not found, and the free slot opens the buttons again.
        selection.UnselectSquad2();
        Assert.Equal(Color.white, selection.selectionImg2.color);
        Assert.False(skills.btnSkill2.gameObject.activeSelf);
        Assert.Null(GameObject.Find("Squad 2"));
        Assert.True(selection.but1.interactable);

        // The next pick goes into the emptied slot 2, and with the slots full again the buttons
        // lock.
        selection.SelectMage();
        Assert.Equal(Color.blue, selection.selectionImg2.color);
        Assert.Equal("Mage", ClassOf("Squad 2"));
        Assert.Equal("barrier", skills.btnSkill2.image.sprite.name);
        Assert.DoesNotContain(true, Interactable(selection, "but"));
    }

    [Fact]
    public void TierUpOpensTheNextThreeClassesAtTheNextOpening()
    {
        // Tier 1 opens the first three buttons. TierUp alone changes nothing until the selection
        // is opened again, and then each tier adds three more.
        bool[] tier1 = { true, true, true, false, false, false, false, false, false };
        Assert.Equal(tier1, Interactable(selection, "but"));
        selection.TierUp();
        Assert.Equal(tier1, Interactable(selection, "but"));
        selection.OpenUnitSelection();
        Assert.Equal(new[] { true, true, true, true, true, true, false, false, false }, Interactable(selection, "but"));
        selection.TierUp();
        selection.OpenUnitSelection();
        Assert.DoesNotContain(false, Interactable(selection, "but"));
    }

    [Fact]
    public void ChangeUnitSetsTypeWeaponsClassNameAndTint()
    {
        TroopHandler handler = Get<TroopHandler>("Squad 2");
        // Mage gives magic troops: of the three weapons only magic is shown, at its tier 2 model,
        // and the squad's image turns blue.
        handler.ChangeUnit("Mage");
        Squad squad = handler.squad;
        Trooper trooper = squad.members[2];
        WeaponSelector magic = trooper.magic.GetComponent<WeaponSelector>();
        Assert.Equal(Enum.TroopType.Magic, squad.troopType);
        Assert.Equal((false, true, false), (trooper.melee.activeSelf, trooper.magic.activeSelf, trooper.ranged.activeSelf));
        Assert.Equal((false, true, false), (magic.tier1.activeSelf, magic.tier2.activeSelf, magic.tier3.activeSelf));
        Assert.Equal("Mage", ClassOf("Squad 2"));
        Assert.Equal(Color.blue, handler.uiImage.color);

        // An unknown name leaves the type and class as they were; unselecting turns the image
        // white.
        handler.ChangeUnit("none");
        Assert.Equal((Enum.TroopType.Magic, "Mage"), (squad.troopType, ClassOf("Squad 2")));
        handler.UnselectSquad();
        Assert.Equal(Color.white, handler.uiImage.color);
    }

    [Fact]
    public void SquadClassShowsOnlyItsWeaponAndSetsItsMatchups()
    {
        SquadClass squadClass = Get<SquadClass>("Squad 1");
        // Each update shows only the new class's weapon, so Thief hides the Knight's melee tier 1
        // and shows ranged tier 3; its second weakness is an empty string.
        squadClass.updateClass("Knight");
        Assert.True(squadClass.melee.tier1.activeSelf);
        squadClass.updateClass("Thief");
        Assert.False(squadClass.melee.tier1.activeSelf);
        Assert.True(squadClass.ranged.tier3.activeSelf);
        Assert.Equal(("Blunt", "Sharp", "Elemental", "", "Flying"), (squadClass.strenghtAgainst1, squadClass.strenghtAgainst2,
            squadClass.weakAgainst1, squadClass.weakAgainst2, squadClass.cantAttackAgainst));
    }

    [Fact]
    public void SelectedSkillShowsItsIconAndIsReadyAfterAFullCooldownThenLaunchRestartsIt()
    {
        // The nine classes in order with their skill icons; selecting into slot 1 sets both the
        // button image and the fill image.
        string[] classes = { "Knight", "Cleric", "Ranger", "Barbarian", "Commander", "Sorcerer", "Mage", "Thief", "Bard" };
        string[] icons = { "shield", "heal", "showerofarrows", "smash", "charge", "fireblast", "barrier", "pickpocket", "battletune" };
        for (int i = 0; i < 9; i++)
        {
            skills.SelectSkill(1, classes[i]);
            Assert.Equal((icons[i], icons[i]), (skills.btnSkill1.image.sprite.name, skills.skillFill1.sprite.name));
        }

        skills.SelectSkill(2, "Ranger");
        Assert.True(skills.btnSkill2.gameObject.activeSelf);
        // Right after selection the fill is near 1 and the slot waits. It is still locked at 9.9
        // seconds and ready by 10.1, so the cooldown is 10 seconds; a ready button is scaled to
        // 1.1.
        Assert.InRange(skills.skillFill2.fillAmount, 0.99f, 1);
        Engine.Run(9.9f);
        Assert.Equal((false, false), (skills.btnSkill1.interactable, skills.btnSkill2.interactable));
        Engine.Run(0.2f);
        Assert.True(skills.btnSkill2.interactable);
        Assert.Equal(1.1f, skills.skillFill2.transform.parent.localScale.x);

        // Shower of arrows needs a target. Launching it activates its cylinder, locks the slot and
        // scales the button back to 1.
        hero.movement.target = Get<Transform>("Harpie(Clone)");
        skills.LaunchSkill(2);
        Assert.True(skills.specialAttack.cylinderCollider.activeSelf);
        Assert.Equal((false, 1f), (skills.btnSkill2.interactable, skills.skillFill2.transform.parent.localScale.x));
    }

    [Fact]
    public void BarrierHalvesTheCooldown()
    {
        skills.SelectSkill(1, "Ranger");
        // With doubleLoadSpeed the 10-second wait is halved: locked at 4.9 seconds, ready by 5.1.
        skills.doubleLoadSpeed = true;
        Engine.Run(4.9f);
        Assert.False(skills.btnSkill1.interactable);
        Engine.Run(0.2f);
        Assert.True(skills.btnSkill1.interactable);
    }

    [Fact]
    public void CommanderReadiesTheAreaSkillsAndBardItsFour()
    {
        skills.SelectSkill(1, "Sorcerer");
        skills.SelectSkill(2, "Knight");
        // The slots hold Sorcerer, Knight and Commander. Launching Commander readies slot 1 with
        // its fill at 0, leaves Knight in slot 2 waiting and locks slot 3 itself.
        skills.SelectSkill(3, "Commander");
        skills.LaunchSkill(3);
        Assert.Equal((true, false, false), (skills.btnSkill1.interactable, skills.btnSkill2.interactable, skills.btnSkill3.interactable));
        Assert.Equal(0, skills.skillFill1.fillAmount);

        skills.SelectSkill(1, "Cleric");
        // After Bard launches, slot 1 (Cleric) is ready and slot 2 (Knight) still waits.
        skills.SelectSkill(3, "Bard");
        skills.LaunchSkill(3);
        Assert.Equal((true, false), (skills.btnSkill1.interactable, skills.btnSkill2.interactable));

        // Fired again after being readied, the slot waits out a whole new cooldown.
        Engine.Run(10);
        // Launched at 10 seconds, slot 1 is still locked 29 seconds later.
        skills.LaunchSkill(1);
        Engine.Run(29);
        Assert.False(skills.btnSkill1.interactable);
    }

    [Fact]
    public void UpgradePaysThePriceAndTheShopFollowsTheBalance()
    {
        TroopUpgrade shop = Find<TroopUpgrade>();
        // Prices show on the next frame: 20 gold covers the 10 that each upgrade costs, so all
        // nine buttons are usable.
        CurrencyHandler.gold = 20;
        Engine.Frame();
        Assert.Equal(("Gold: 20", "10"), (shop.goldTxt.text, shop.tex1.text));
        Assert.DoesNotContain(false, Interactable(shop, "but"));

        // Upgrade 1 pays 10 and raises its level to 2 and its price to 20. The 10 gold left no
        // longer covers it but still covers upgrade 2.
        shop.Upgrade(1);
        Engine.Frame();
        Assert.Equal((10, 2), (CurrencyHandler.gold, shop.lvl1));
        Assert.Equal(("Gold: 10", "20", "10"), (shop.goldTxt.text, shop.tex1.text, shop.tex2.text));
        Assert.Equal((false, true), (shop.but1.interactable, shop.but2.interactable));
    }

    [Fact]
    public void LabelsAndHealthBarFaceTheCameraAndTheBarFollowsHealth()
    {
        Vector3 camera = Camera.main.transform.position;
        Transform squad = Get<Transform>("Squad 1");
        Image label = squad.GetComponent<TroopHandler>().uiImage;
        // The squad label reads "1", sits under World Canvas and faces along the direction from
        // camera to squad, to within 0.001.
        Assert.Equal(("1", "World Canvas"), (label.GetComponentInChildren<Text>().text, label.transform.parent.name));
        Assert.InRange(Vector3.Distance(label.transform.forward, (squad.position - camera).normalized), 0, 1e-3f);

        HealthBar bar = Find<HealthBar>();
        // One frame later the slider shows a maximum of 100 and a value of 40, and the bar also
        // faces away from the camera.
        hero.GetComponent<Health>().currentHealth = 40;
        Engine.Frame();
        Assert.Equal((100f, 40f), (bar.slider.maxValue, bar.slider.value));
        Assert.InRange(Vector3.Distance(bar.transform.forward, (bar.transform.position - camera).normalized), 0, 1e-3f);
    }
}
