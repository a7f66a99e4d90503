/*
 * Drives one soldier in a squad. While its Squad is attacking a target, the soldier walks straight
 * at the target on the horizontal plane until it is within the squad's attack range, plus a bonus
 * for ranged and magic troops, then switches its animators to attack. Otherwise it eases back to
 * its formation spot. UpdateTroop shows the model group for the squad's troop type, and
 * updateClass picks one weapon tier inside those groups by class name.
 */
using UnityEngine;

public class Trooper : MonoBehaviour
{
    public Squad squad;
    public Vector3 startPosition;
    public GameObject melee;
    public GameObject magic;
    public GameObject ranged;
    public bool attacking;
    // Start is called before the first frame update
    void Start()
    {
        // The formation spot is the starting local offset pushed out by half again, so (2, 0, 1)
        // becomes (3, 0, 1.5).
        startPosition = transform.localPosition * 1.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (squad.attacking && squad.target != null)
        {
            Transform target = squad.target;
            // Ranged and magic troops stop 5 units farther out than melee troops; with an
            // attackRange of 2, a ranged trooper halts at 7.
            float extraRange = 0;
            switch (squad.troopType)
            {
                case Enum.TroopType.Melee: extraRange += 0; break;
                case Enum.TroopType.Ranged: extraRange += 5; break;
                case Enum.TroopType.Magic: extraRange += 5; break;
            }
            if (Vector3.Distance(transform.position, target.position) > squad.attackRange + extraRange)
            {
                var relativePos = target.position - transform.position;
                // Flattening y keeps the trooper upright when the target is higher or lower.
                relativePos.y = 0;

                var rotation = Quaternion.LookRotation(relativePos);
                transform.rotation = rotation;

                transform.position += transform.forward * Time.deltaTime * squad.movementSpeed;
                // While chasing, the animator flag is pushed every frame; on arrival, the
                // attacking check means it is pushed only once.
                attacking = false;
                ChangeAttackAnimation();
            }
            else
            {
                if (!attacking)
                {
                    Debug.Log("Test");
                    attacking = true;
                    ChangeAttackAnimation();
                }
            }


        }
        else
        {
            attacking = false;
            ChangeAttackAnimation();
            // Lerp with a factor of 1.5 times deltaTime closes a fixed share of the remaining gap
            // each frame, about 2.5% at 60 frames per second, so the trooper slows as it nears the
            // spot.
            transform.localPosition = Vector3.Lerp(transform.localPosition, startPosition, 1.5f * Time.deltaTime);


        }
    }

    public void ChangeAttackAnimation()
    {
        // GetComponentsInChildren without arguments finds only animators on active objects, so
        // hidden model groups keep their old flag.
        foreach (Animator anim in GetComponentsInChildren<Animator>())
        {
            anim.SetBool("Attacking", attacking);
        }
    }

    public void UpdateTroop()
    {
        // Each troop type leaves exactly one of the three model groups active.
        switch (squad.troopType)
        {
            case Enum.TroopType.Melee:
                melee.SetActive(true);
                magic.SetActive(false);
                ranged.SetActive(false);
                break;
            case Enum.TroopType.Magic:
                melee.SetActive(false);
                magic.SetActive(true);
                ranged.SetActive(false);
                break;
            case Enum.TroopType.Ranged:
                melee.SetActive(false);
                magic.SetActive(false);
                ranged.SetActive(true);
                break;
        }
    }

    public void updateClass(string unit)
    {
        // All nine weapon tiers are hidden first, so at most one is visible; an unrecognized class
        // leaves none shown.
        melee.GetComponent<WeaponSelector>().tier1.SetActive(false);
        melee.GetComponent<WeaponSelector>().tier2.SetActive(false);
        melee.GetComponent<WeaponSelector>().tier3.SetActive(false);
        magic.GetComponent<WeaponSelector>().tier1.SetActive(false);
        magic.GetComponent<WeaponSelector>().tier2.SetActive(false);
        magic.GetComponent<WeaponSelector>().tier3.SetActive(false);
        ranged.GetComponent<WeaponSelector>().tier1.SetActive(false);
        ranged.GetComponent<WeaponSelector>().tier2.SetActive(false);
        ranged.GetComponent<WeaponSelector>().tier3.SetActive(false);

        // Each group holds three tiers: Knight, Barbarian and Commander use melee tiers 1 to 3,
        // Cleric, Mage and Sorcerer use the magic tiers, and Ranger, Bard and Thief use the ranged
        // tiers.
        switch (unit)
        {
            case "Barbarian":
                melee.GetComponent<WeaponSelector>().tier2.SetActive(true);
                break;
            case "Knight":
                melee.GetComponent<WeaponSelector>().tier1.SetActive(true);
                print("sword selected");
                break;
            case "Commander":
                melee.GetComponent<WeaponSelector>().tier3.SetActive(true);
                break;
            case "Mage":
                magic.GetComponent<WeaponSelector>().tier2.SetActive(true);
                break;
            case "Cleric":
                magic.GetComponent<WeaponSelector>().tier1.SetActive(true);
                break;
            case "Sorcerer":
                magic.GetComponent<WeaponSelector>().tier3.SetActive(true);
                break;
            case "Ranger":
                ranged.GetComponent<WeaponSelector>().tier1.SetActive(true);
                break;
            case "Bard":
                ranged.GetComponent<WeaponSelector>().tier2.SetActive(true);
                break;
            case "Thief":
                ranged.GetComponent<WeaponSelector>().tier3.SetActive(true);
                break;

        }

    }
}
