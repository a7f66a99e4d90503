/*
 * Runs a pick screen that fills up to three squad slots in turn. Each public Select handler first
 * tints the free slot's selection image and tells the SkillHandler which class went into which
 * slot number. SelectSquad then activates that same slot, and ChangeUnit sets up its class. The
 * three squadSelected flags are the shared state: both steps read them to find the free slot. Once
 * all three flags are set, the nine class buttons are disabled. The UnselectSquad handlers free a
 * slot and reopen the buttons up to the current tier.
 */
using UnityEngine;
using UnityEngine.UI;

public class TroopSelection : MonoBehaviour
{
    /// <summary>
    /// Number of button rows that OpenUnitSelection enables: tier 1 opens buttons 1 to 3, tier 2
    /// adds 4 to 6, and tier 3 or more adds 7 to 9.
    /// </summary>
    public int tier = 1;

    public TroopHandler squad1;
    public TroopHandler squad2;
    public TroopHandler squad3;
    public SkillHandler skillH;

    public Button but1;
    public Button but2;
    public Button but3;
    public Button but4;
    public Button but5;
    public Button but6;
    public Button but7;
    public Button but8;
    public Button but9;

    public Image selectionImg1;
    public Image selectionImg2;
    public Image selectionImg3;

    /// <summary>
    /// True while the matching squad slot holds a chosen class; SelectSquad sets it and the
    /// matching UnselectSquad method clears it.
    /// </summary>
    bool squadSelected1;
    bool squadSelected2;
    bool squadSelected3;

    // Start is called before the first frame update
    void Start()
    {
        // Opens the buttons allowed by the starting tier; the slot flags start false, so the first
        // pick goes to slot 1.
        OpenUnitSelection();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Picks the slot for a new class, activates its squad object and marks the slot taken. When
    /// two slots are already taken, the remaining one is the last free slot, so that branch also
    /// closes the buttons. With one slot taken, only slot 1 taken gives slot 2. Only slot 2 taken,
    /// only slot 3 taken, or no slot taken all fall to the else and give slot 1. Example: pick,
    /// pick, unselect slot 1, pick. The flags become slot 1, then slots 1 and 2, then slot 2, and
    /// the last pick refills slot 1.
    /// </summary>
    TroopHandler SelectSquad()
    {
        // Starts as squad1 so that the final else branch can return it without reassigning it.
        TroopHandler selectedSquad = squad1;

        if (squadSelected1 && squadSelected2)
        {
            selectedSquad = squad3;
            squad3.gameObject.SetActive(true);
            squadSelected3 = true;
            CloseUnitSelection();
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectedSquad = squad2;
            squad2.gameObject.SetActive(true);
            squadSelected2 = true;
            CloseUnitSelection();
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectedSquad = squad1;
            squad1.gameObject.SetActive(true);
            squadSelected1 = true;
            CloseUnitSelection();
        }
        else if (squadSelected1)
        {
           
            selectedSquad = squad2;
            squad2.gameObject.SetActive(true);
            squadSelected2 = true;
        }
        else
        {
            squad1.gameObject.SetActive(true);
            squadSelected1 = true;
        }
        return selectedSquad;
    }

    /// <summary>
    /// Disables every class button regardless of tier; SelectSquad calls it when the third slot
    /// fills.
    /// </summary>
    public void CloseUnitSelection()
    {
        but1.interactable = false;
        but2.interactable = false;
        but3.interactable = false;
        but4.interactable = false;
        but5.interactable = false;
        but6.interactable = false;
        but7.interactable = false;
        but8.interactable = false;
        but9.interactable = false;
    }

    /// <summary>
    /// Only ever enables buttons. Buttons above the current tier keep whatever interactable state
    /// they already had, so after CloseUnitSelection a tier 1 screen leaves buttons 4 to 9 closed.
    /// </summary>
    public void OpenUnitSelection()
    {
        but1.interactable = true;
        but2.interactable = true;
        but3.interactable = true;
        if(tier >= 2)
        {
            but4.interactable = true;
            but5.interactable = true;
            but6.interactable = true;
        }

        if(tier >= 3)
        {
            but7.interactable = true;
            but8.interactable = true;
            but9.interactable = true;
        }
    }

    /// <summary>
    /// Only raises the tier. The extra buttons become interactable at the next OpenUnitSelection
    /// call, for example when a squad is unselected.
    /// </summary>
    public void TierUp()
    {
        tier++;
    }

    /// <summary>
    /// The branch chain repeats SelectSquad's tests in the same order, so the tinted image and the
    /// slot number passed to SelectSkill match the squad that SelectSquad then activates. It must
    /// run before SelectSquad sets a flag; evaluated afterwards, it would point at the next slot.
    /// Red matches the Melee colour that ChangeUnit gives a Knight.
    /// </summary>
    public void SelectKnight()
    {
        if(squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.red;
            skillH.SelectSkill(3,"Knight");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.red;
            skillH.SelectSkill(2, "Knight");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.red;
            skillH.SelectSkill(1, "Knight");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.red;
            skillH.SelectSkill(2, "Knight");
        }
        else
        {
            selectionImg1.color = Color.red;
            skillH.SelectSkill(1, "Knight");
        }
        // SelectSquad returns the chosen slot's TroopHandler, and ChangeUnit on it sets the class,
        // the type and that handler's own UI image colour.
        SelectSquad().ChangeUnit("Knight");
    }

    /// <summary>
    /// Same pattern as SelectKnight; blue matches the Magic type that ChangeUnit gives a Cleric.
    /// </summary>
    public void SelectCleric()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.blue;
            skillH.SelectSkill(3, "Cleric");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.blue;
            skillH.SelectSkill(2, "Cleric");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.blue;
            skillH.SelectSkill(1, "Cleric");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.blue;
            skillH.SelectSkill(2, "Cleric");
        }
        else
        {
            selectionImg1.color = Color.blue;
            skillH.SelectSkill(1, "Cleric");
        }
        SelectSquad().ChangeUnit("Cleric");
    }

    /// <summary>
    /// Same pattern; green matches the Ranged type that ChangeUnit gives a Ranger.
    /// </summary>
    public void SelectRanger()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.green;
            skillH.SelectSkill(3, "Ranger");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.green;
            skillH.SelectSkill(2, "Ranger");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.green;
            skillH.SelectSkill(1, "Ranger");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.green;
            skillH.SelectSkill(2, "Ranger");
        }
        else
        {
            selectionImg1.color = Color.green;
            skillH.SelectSkill(1, "Ranger");
        }
        SelectSquad().ChangeUnit("Ranger");
    }

    /// <summary>
    /// Same pattern; red for the Melee Barbarian.
    /// </summary>
    public void SelectBarbarian()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.red;
            skillH.SelectSkill(3, "Barbarian");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.red;
            skillH.SelectSkill(2, "Barbarian");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.red;
            skillH.SelectSkill(1, "Barbarian");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.red;
            skillH.SelectSkill(2, "Barbarian");
        }
        else
        {
            selectionImg1.color = Color.red;
            skillH.SelectSkill(1, "Barbarian");
        }
        SelectSquad().ChangeUnit("Barbarian");
    }

    /// <summary>
    /// Same pattern; blue for the Magic Sorcerer.
    /// </summary>
    public void SelectSorcerer()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.blue;
            skillH.SelectSkill(3, "Sorcerer");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.blue;
            skillH.SelectSkill(2, "Sorcerer");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.blue;
            skillH.SelectSkill(1, "Sorcerer");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.blue;
            skillH.SelectSkill(2, "Sorcerer");
        }
        else
        {
            selectionImg1.color = Color.blue;
            skillH.SelectSkill(1, "Sorcerer");
        }
        SelectSquad().ChangeUnit("Sorcerer");
    }

    /// <summary>
    /// Same pattern; blue for the Magic Mage.
    /// </summary>
    public void SelectMage()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.blue;
            skillH.SelectSkill(3, "Mage");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.blue;
            skillH.SelectSkill(2, "Mage");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.blue;
            skillH.SelectSkill(1, "Mage");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.blue;
            skillH.SelectSkill(2, "Mage");
        }
        else
        {
            selectionImg1.color = Color.blue;
            skillH.SelectSkill(1, "Mage");
        }
        SelectSquad().ChangeUnit("Mage");
    }

    /// <summary>
    /// Same pattern; red for the Melee Commander.
    /// </summary>
    public void SelectCommander()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.red;
            skillH.SelectSkill(3, "Commander");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.red;
            skillH.SelectSkill(2, "Commander");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.red;
            skillH.SelectSkill(1, "Commander");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.red;
            skillH.SelectSkill(2, "Commander");
        }
        else
        {
            selectionImg1.color = Color.red;
            skillH.SelectSkill(1, "Commander");
        }
        SelectSquad().ChangeUnit("Commander");
    }
    
    /// <summary>
    /// Same pattern; green for the Ranged Thief.
    /// </summary>
    public void SelectThief()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.green;
            skillH.SelectSkill(3, "Thief");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.green;
            skillH.SelectSkill(2, "Thief");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.green;
            skillH.SelectSkill(1, "Thief");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.green;
            skillH.SelectSkill(2, "Thief");
        }
        else
        {
            selectionImg1.color = Color.green;
            skillH.SelectSkill(1, "Thief");
        }
        SelectSquad().ChangeUnit("Thief");
    }

    /// <summary>
    /// Same pattern; green for the Ranged Bard.
    /// </summary>
    public void SelectBard()
    {
        if (squadSelected1 && squadSelected2)
        {
            selectionImg3.color = Color.green;
            skillH.SelectSkill(3, "Bard");
        }
        else if (squadSelected1 && squadSelected3)
        {
            selectionImg2.color = Color.green;
            skillH.SelectSkill(2, "Bard");
        }
        else if (squadSelected2 && squadSelected3)
        {
            selectionImg1.color = Color.green;
            skillH.SelectSkill(1, "Bard");
        }
        else if (squadSelected1)
        {
            selectionImg2.color = Color.green;
            skillH.SelectSkill(2, "Bard");
        }
        else
        {
            selectionImg1.color = Color.green;
            skillH.SelectSkill(1, "Bard");
        }
        SelectSquad().ChangeUnit("Bard");
    }

    /// <summary>
    /// Frees slot 1. It resets both this selection image and the squad's own UI image to white,
    /// passes "none" for slot 1 to SelectSkill, hides the squad object and clears the flag so the
    /// next pick can land in slot 1. The buttons are reopened because a full selection had closed
    /// them.
    /// </summary>
    public void UnselectSquad1()
    {
        selectionImg1.color = Color.white;
        skillH.SelectSkill(1, "none");
        OpenUnitSelection();
        squad1.UnselectSquad();
        squad1.gameObject.SetActive(false);
        squadSelected1 = false;
    }

    /// <summary>
    /// Same steps as UnselectSquad1, applied to slot 2.
    /// </summary>
    public void UnselectSquad2()
    {
        selectionImg2.color = Color.white;
        skillH.SelectSkill(2, "none");
        OpenUnitSelection();
        squad2.UnselectSquad();
        squad2.gameObject.SetActive(false);
        squadSelected2 = false;
    }

    /// <summary>
    /// Same steps as UnselectSquad1, applied to slot 3.
    /// </summary>
    public void UnselectSquad3()
    {
        selectionImg3.color = Color.white;
        skillH.SelectSkill(3, "none");
        OpenUnitSelection();
        squad3.UnselectSquad();
        squad3.gameObject.SetActive(false);
        squadSelected3 = false;
    }
}
