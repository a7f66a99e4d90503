/*
 * Holds a squad's class name and matchups, and switches which weapon model is shown. updateClass
 * first hides all nine tier objects of the melee, magic and ranged selectors and clears every
 * matchup string. Then, for a known class, it shows one weapon and fills in the strengths, the
 * weaknesses and the type the class cannot attack. Melee tiers 1 to 3 are Knight, Barbarian and
 * Commander, magic tiers are Cleric, Mage and Sorcerer, and ranged tiers are Ranger, Bard and
 * Thief. An unknown name leaves every weapon hidden and all matchups empty.
 */
using UnityEngine;

public class SquadClass : MonoBehaviour
{
       public string squadClass;
       public float attackRangeBonus;
       public float damageBonus;

       /// <summary>
       /// Up to two strengths and two weaknesses by type name, plus one type the class cannot hit,
       /// where an empty string means none.
       /// </summary>
       public string strenghtAgainst1 = "";
       public string weakAgainst1 = "";

       public string strenghtAgainst2 = "";
       public string weakAgainst2 = "";

       public string cantAttackAgainst = "";

       public WeaponSelector melee;
       public WeaponSelector magic;
       public WeaponSelector ranged;

       // Start is called before the first frame update
       void Start()
       {

       }

       // Update is called once per frame
       void Update()
       {

       }

       public void updateClass(string unit)
       {
              squadClass = unit;

              // Every tier is hidden first, so only the chosen class's weapon ends up active
              // whatever was shown before.
              melee.tier1.SetActive(false);
              melee.tier2.SetActive(false);
              melee.tier3.SetActive(false);

              magic.tier1.SetActive(false);
              magic.tier2.SetActive(false);
              magic.tier3.SetActive(false);

              ranged.tier1.SetActive(false);
              ranged.tier2.SetActive(false);
              ranged.tier3.SetActive(false);

              // Clearing before the switch carries no matchup over from the previous class.
              strenghtAgainst1 = "";
              weakAgainst1 = "";

              strenghtAgainst2 = "";
              weakAgainst2 = "";

              cantAttackAgainst = "";

              // Names are matched exactly, including case.
              switch (squadClass)
              {
                     // Melee classes all lose to Elemental and cannot attack Flying, and they
                     // differ only in their one strength.
                     case "Knight":
                            melee.tier1.SetActive(true);
                            strenghtAgainst1 = "Blunt";
                            weakAgainst1 = "Elemental";
                            cantAttackAgainst = "Flying";
                            break;
                     case "Barbarian":
                            melee.tier2.SetActive(true);
                            strenghtAgainst1 = "Ranged";
                            weakAgainst1 = "Elemental";
                            cantAttackAgainst = "Flying";
                            break;
                     case "Commander":
                            melee.tier3.SetActive(true);
                            strenghtAgainst1 = "Sharp";
                            weakAgainst1 = "Elemental";
                            cantAttackAgainst = "Flying";
                            break;
                     // Magic classes are strong against Elemental and weak to Ranged plus one more
                     // type.
                     case "Cleric":
                            magic.tier1.SetActive(true);
                            strenghtAgainst1 = "Elemental";
                            weakAgainst1 = "Sharp";
                            weakAgainst2 = "Ranged";
                            break;
                     case "Mage":
                            magic.tier2.SetActive(true);
                            strenghtAgainst1 = "Elemental";
                            weakAgainst1 = "Blunt";
                            weakAgainst2 = "Ranged";
                            break;
                     case "Sorcerer":
                            magic.tier3.SetActive(true);
                            strenghtAgainst1 = "Elemental";
                            weakAgainst1 = "Blunt";
                            weakAgainst2 = "Ranged";
                            break;
                     // Ranger has one strength and one weakness and can attack Flying.
                     case "Ranger":
                            ranged.tier1.SetActive(true);
                            strenghtAgainst1 = "Ranged";
                            weakAgainst1 = "Elemental";
                            break;
                     // Bard shows its weapon but keeps every matchup empty.
                     case "Bard":
                            ranged.tier2.SetActive(true);
                            break;
                     // Thief is the only class with two strengths, and unlike the other ranged
                     // classes it cannot attack Flying.
                     case "Thief":
                            ranged.tier3.SetActive(true);
                            strenghtAgainst1 = "Blunt";
                            strenghtAgainst2 = "Sharp";
                            weakAgainst1 = "Elemental";
                            cantAttackAgainst = "Flying";
                            break;
              }
       }
}
