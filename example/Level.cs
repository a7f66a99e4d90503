// The level, built in code as the scene would hold it: the objects, their components, and each field that the
// scripts read, set as the scene sets it, and each button's On Click list. Prefabs are kept under an inactive holder, so they never run.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The tests fetch objects by the names given here, such as Point 1, Point 5, Boss and
/// Skellington(Clone).
/// </summary>
public static class Level
{
    public static void Build()
    {
        new GameObject("Manager").AddComponent<Manager>();
        Camera camera = Make("Main Camera", null, 0, 15, -10).AddComponent<Camera>();
        Canvas canvas = new GameObject("World Canvas").AddComponent<Canvas>();
        Transform prefabs = new GameObject("Prefabs").transform;
        // Switched off before anything is parented to it. Each prefab keeps its own activeSelf
        // true, and Instantiate copies that flag, so a clone placed under an active parent runs at
        // once.
        prefabs.gameObject.SetActive(false);

        // The path: two spawn points of different enemy types and levels; the boss waits at the last point.
        Path path = new GameObject("Path").AddComponent<Path>();
        path.targets = new List<Transform>();
        // Points 0 to 5 stand at z 10, 20, 30, 40, 50 and 60. The spawns below use Point 1 (z 20)
        // and Point 3 (z 40).
        for (int i = 0; i < 6; i++)
            path.targets.Add(Make($"Point {i}", path.transform, 0, 0, 10 + 10 * i).transform);

        // The hero, with the squads beside it under one parent.
        Transform party = new GameObject("Party").transform;
        GameObject heroObject = Make("Hero", party);
        PlayerBase hero = heroObject.AddComponent<PlayerBase>();
        heroObject.AddComponent<CharacterController>();
        hero.animator = heroObject.AddComponent<Animator>();
        hero.attackRange = 6;
        // Nothing here adds PlayerMovement. GetComponent finds one only if adding PlayerBase
        // brought it in, and otherwise the next line throws on null.
        hero.movement = heroObject.GetComponent<PlayerMovement>();
        hero.movement.player = hero;
        hero.movement.path = path;
        hero.movement.movementSpeed = 4;
        hero.movement.rotationSpeed = 2;
        HealthBar bar = Make("Health Bar", heroObject.transform, 0, 2.5f, 0).AddComponent<HealthBar>();
        // Health is found, not added, as with PlayerMovement. Without it the bar holds null.
        bar.health = hero.GetComponent<Health>();
        bar.slider = bar.gameObject.AddComponent<Slider>();

        // One label prefab serves all three squads. Each CreateObjectUI below gets this same
        // object, with its own squadNumber from 1 to 3.
        GameObject label = Make("Label", prefabs).AddComponent<Image>().gameObject;
        Make("Number", label.transform).AddComponent<Text>();

        var squads = new List<FriendlySquad>();
        var slots = new List<GameObject>();
        // Slot offsets from the hero are left front, right front and behind. Slots are the hero's
        // children and move with it. Each squad starts at the same offset under Party, which lines
        // up with its slot only while the hero stands at the origin.
        Vector3[] offsets = { new Vector3(-2, 0, 1), new Vector3(2, 0, 1), new Vector3(0, 0, -2) };
        for (int i = 1; i <= 3; i++)
        {
            // i runs from 1 to 3 to match the names and squadNumber, while arrays and lists count
            // from 0, hence i - 1.
            Vector3 offset = offsets[i - 1];
            slots.Add(Make($"Slot {i}", heroObject.transform, offset.x, offset.y, offset.z));
            GameObject squadObject = Make($"Squad {i}", party, offset.x, offset.y, offset.z);
            FriendlySquad squad = squadObject.AddComponent<FriendlySquad>();
            squad.player = hero;
            squad.squadPosition = slots[i - 1].transform;
            squad.movementSpeed = 5;
            squad.rotationSpeed = 2;
            squad.damage = 5;
            squad.members = new List<Trooper>();
            squadObject.AddComponent<TroopHandler>();
            CreateObjectUI ui = squadObject.AddComponent<CreateObjectUI>();
            ui.objectUI = label;
            ui.worldCanvas = canvas;
            ui.mainCamera = camera;
            ui.squadNumber = i;
            squad.squadClass = squadObject.AddComponent<SquadClass>();
            squadObject.AddComponent<CharacterController>();
            for (int t = 1; t <= 3; t++)
            {
                Trooper trooper = Make($"Trooper {t}", squadObject.transform, t - 2, 0, 0).AddComponent<Trooper>();
                trooper.gameObject.AddComponent<CharacterController>();
                trooper.squad = squad;
                trooper.melee = Weapons("Melee", trooper.transform);
                trooper.magic = Weapons("Magic", trooper.transform);
                trooper.ranged = Weapons("Ranged", trooper.transform);
                squad.members.Add(trooper);
            }
            // The squad's class reads only the first trooper's three weapon selectors.
            squad.squadClass.melee = squad.members[0].melee.GetComponent<WeaponSelector>();
            squad.squadClass.magic = squad.members[0].magic.GetComponent<WeaponSelector>();
            squad.squadClass.ranged = squad.members[0].ranged.GetComponent<WeaponSelector>();
            squads.Add(squad);
        }

        Generation generation = new GameObject("Generation").AddComponent<Generation>();
        // Starts empty. The two spawn points below each add their enemy, which is why one more
        // spawn in the tests makes three.
        generation.enemies = new List<Transform>();
        generation.player = hero;
        // The field harpies gets the prefab named Harpie. Clones take the prefab's name plus
        // (Clone).
        generation.skellington = Enemy("Skellington", prefabs);
        generation.elemental = Enemy("Elemental", prefabs);
        generation.harpies = Enemy("Harpie", prefabs);
        generation.ratling = Enemy("Ratling", prefabs);
        Transform enemies = new GameObject("Enemies").transform;
        // A level 2 Skellington spawns on Point 1 and a level 4 Harpie on Point 3. No point spawns
        // the Elemental or Ratling prefabs.
        Spawn(path.targets[1], generation, enemies, Enum.EnemyType.Skellington, 2);
        Spawn(path.targets[3], generation, enemies, Enum.EnemyType.Harpie, 4);

        // Unparented, at world z 14, between Point 0 (z 10) and Point 1 (z 20).
        GameObject bossObject = Make("Boss", null, 0, 0, 14);
        Boss boss = bossObject.AddComponent<Boss>();
        BossMovement bossMovement = bossObject.AddComponent<BossMovement>();
        bossObject.AddComponent<CharacterController>();
        bossObject.AddComponent<Animator>();
        // Health is found, not added. With 150, a hit of 151 leaves -1, below zero.
        bossObject.GetComponent<Health>().maxHealth = 150;
        bossMovement.boss = boss;
        bossMovement.path = path;
        bossMovement.player = hero;
        bossMovement.movementSpeed = 3;
        bossMovement.rotationSpeed = 2;
        bossMovement.damage = 5;

        // The interface: class buttons, skill buttons, skill effects, the shop and the turn buttons.
        Transform interfaceRoot = new GameObject("Interface").transform;
        SkillHandler skills = Make("Skills", interfaceRoot).AddComponent<SkillHandler>();
        SpecialAttackHandler attacks = Make("Special Attacks", interfaceRoot).AddComponent<SpecialAttackHandler>();
        skills.specialAttack = attacks;
        for (int i = 1; i <= 3; i++)
        {
            Button button = MakeButton($"Skill {i}", skills.transform);
            button.gameObject.SetActive(false);
            // A fresh copy for each pass. Without it the lambda captures the loop variable itself,
            // and every button would call LaunchSkill(4).
            int slot = i;
            button.onClick.AddListener(() => skills.LaunchSkill(slot));
            // Set sees only public fields. A name that SkillHandler lacks makes GetField return
            // null, and SetValue then throws.
            Set(skills, $"btnSkill{i}", button);
            Set(skills, $"skillFill{i}", Make($"Fill {i}", Make($"Frame {i}", button.transform).transform).AddComponent<Image>());
            Set(skills, $"txt_wait{i}", Make($"Wait {i}", button.transform).AddComponent<Text>());
        }

        attacks.player = hero;
        attacks.skillHandler = skills;
        // Fire Blast's box is centred 4 ahead of the hero and is 6 deep, so it covers local z 1 to
        // 7. Smash is centred on the hero, 8 by 8.
        attacks.triangelCollider = Area("Fire Blast", heroObject.transform, 4, new Vector3(4, 2, 6));
        // With no parent, the arrow shower sits at the world origin, 24 tall, and does not follow
        // the hero.
        attacks.cylinderCollider = Area("Shower of Arrows", null, 0, new Vector3(4, 24, 4));
        attacks.cylinderCollider.AddComponent<ParticleSystem>();
        attacks.SmashCollider = Area("Smash", heroObject.transform, 0, new Vector3(8, 2, 8));
        attacks.ballCollider = Effect("Shield", heroObject.transform);
        attacks.barrierCollider = Effect("Barrier", heroObject.transform);
        attacks.healing = Effect("Healing", heroObject.transform);
        attacks.charge = Effect("Charge", heroObject.transform);
        attacks.tune = Effect("Battle Tune", heroObject.transform);
        attacks.pickpocket = Effect("Pickpocket", heroObject.transform);
        // Pickpocket is made with Effect, not Area, so its 10 by 10 trigger zone carries no
        // DamageOnCollide.
        BoxCollider zone = attacks.pickpocket.AddComponent<BoxCollider>();
        zone.isTrigger = true;
        zone.size = new Vector3(10, 2, 10);
        PickpocketOnCollide pickpocket = attacks.pickpocket.AddComponent<PickpocketOnCollide>();
        pickpocket.pickpocket = Effect("Pickpocket Effect", null);
        pickpocket.player = hero;

        TroopSelection selection = Make("Troop Selection", interfaceRoot).AddComponent<TroopSelection>();
        selection.squad1 = squads[0].GetComponent<TroopHandler>();
        selection.squad2 = squads[1].GetComponent<TroopHandler>();
        selection.squad3 = squads[2].GetComponent<TroopHandler>();
        selection.skillH = skills;
        // Tier 1, 2 and 3, each with one class of each family.
        UnityAction[] picks = { selection.SelectKnight, selection.SelectCleric, selection.SelectRanger, selection.SelectBarbarian,
            selection.SelectMage, selection.SelectBard, selection.SelectCommander, selection.SelectSorcerer, selection.SelectThief };
        for (int i = 1; i <= 9; i++)
        {
            // Locked until TroopSelection opens the classes of its tier.
            Button button = MakeButton($"Class {i}", selection.transform);
            button.interactable = false;
            // picks[i - 1] pairs button i with the i-th entry, so the array order must match but1
            // to but9.
            button.onClick.AddListener(picks[i - 1]);
            Set(selection, $"but{i}", button);
        }
        for (int i = 1; i <= 3; i++)
            Set(selection, $"selectionImg{i}", Make($"Slot Image {i}", selection.transform).AddComponent<Image>());

        TroopUpgrade upgrade = Make("Upgrades", interfaceRoot).AddComponent<TroopUpgrade>();
        upgrade.goldTxt = Make("Gold Text", upgrade.transform).AddComponent<Text>();
        for (int i = 1; i <= 9; i++)
        {
            Button button = MakeButton($"Upgrade {i}", upgrade.transform);
            // Copied for the same reason as slot above.
            int type = i;
            button.onClick.AddListener(() => upgrade.Upgrade(type));
            Set(upgrade, $"but{i}", button);
            Set(upgrade, $"tex{i}", Make($"Price {i}", upgrade.transform).AddComponent<Text>());
        }

        RotateTroops rotate = Make("Rotate Troops", interfaceRoot).AddComponent<RotateTroops>();
        rotate.hero = heroObject;
        // Both lists run in order 1 to 3, so slot n and squad n start paired.
        rotate.troopPlaces = slots;
        rotate.troops = squads;

        // Stands at z 60, on Point 5, the path's last point.
        Make("Marker", null, 0, 0, 60).AddComponent<Marker>();
    }

    /// <summary>
    /// x, y and z are local to parent, or world coordinates when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    // Sets a numbered field such as but1, as the scene's inspector would.
    static void Set(Component component, string field, object value) => component.GetType().GetField(field).SetValue(component, value);

    static Button MakeButton(string name, Transform parent)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        button.image = button.gameObject.AddComponent<Image>();
        return button;
    }

    static GameObject Weapons(string name, Transform trooper)
    {
        WeaponSelector weapons = Make(name, trooper).AddComponent<WeaponSelector>();
        weapons.gameObject.AddComponent<Animator>();
        weapons.tier1 = Make("Tier 1", weapons.transform);
        weapons.tier2 = Make("Tier 2", weapons.transform);
        weapons.tier3 = Make("Tier 3", weapons.transform);
        return weapons.gameObject;
    }

    /// <summary>
    /// Every enemy type shares these settings. The per-type values the tests check, such as attack
    /// range, are not set here.
    /// </summary>
    static GameObject Enemy(string name, Transform prefabs)
    {
        GameObject enemy = Make(name, prefabs);
        EnemySquad squad = enemy.AddComponent<EnemySquad>();
        squad.enemy = enemy.AddComponent<EnemyBase>();
        squad.enemy.goldDrop = 5;
        squad.members = new List<Trooper>();
        squad.aggroDistance = 10;
        squad.movementSpeed = 2;
        squad.rotationSpeed = 2;
        squad.damage = 5;
        squad.attackCooldown = 1;
        enemy.AddComponent<CharacterController>();
        enemy.AddComponent<Animator>();
        return enemy;
    }

    static void Spawn(Transform point, Generation generation, Transform parent, Enum.EnemyType type, int level)
    {
        SpawnPoint spawn = point.gameObject.AddComponent<SpawnPoint>();
        spawn.generator = generation;
        spawn.enemyParent = parent;
        spawn.enemyType = type;
        spawn.level = level;
    }

    /// <summary>
    /// Starts inactive, so FindObjectsOfType does not find it until something calls
    /// SetActive(true).
    /// </summary>
    static GameObject Effect(string name, Transform parent, float z = 0)
    {
        GameObject effect = Make(name, parent, 0, 0, z);
        effect.SetActive(false);
        return effect;
    }

    // An area skill: a trigger box that hurts what it touches.
    static GameObject Area(string name, Transform parent, float z, Vector3 size)
    {
        // Made inactive by Effect. z offsets it along the parent's forward axis, or along world z
        // when there is no parent.
        GameObject area = Effect(name, parent, z);
        BoxCollider box = area.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = size;
        area.AddComponent<DamageOnCollide>();
        return area;
    }
}
