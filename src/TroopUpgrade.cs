/*
 * Runs an upgrade shop with nine upgrade lines, each with its own level, price label and buy
 * button. The price of a line is its level times costMultiplyer. A line's button is interactable
 * only while that price fits within the local copy of the static CurrencyHandler.gold. Upgrade
 * takes the money from CurrencyHandler.gold directly. On the next frame, Update notices the
 * change, copies the new value, and refreshes every price, button and the gold label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TroopUpgrade : MonoBehaviour
{
    public Text goldTxt;
    public Button but1;
    public Button but2;
    public Button but3;
    public Button but4;
    public Button but5;
    public Button but6;
    public Button but7;
    public Button but8;
    public Button but9;
    public Text tex1;
    public Text tex2;
    public Text tex3;
    public Text tex4;
    public Text tex5;
    public Text tex6;
    public Text tex7;
    public Text tex8;
    public Text tex9;

    [HideInInspector]
    public int gold = 100;
    /// <summary>
    /// With the default of 10, a line at level 1 costs 10, at level 2 costs 20, and so on linearly.
    /// </summary>
    public int costMultiplyer = 10;
    public int lvl1 = 1;
    public int lvl2 = 1;
    public int lvl3 = 1;
    public int lvl4 = 1;
    public int lvl5 = 1;
    public int lvl6 = 1;
    public int lvl7 = 1;
    public int lvl8 = 1;
    public int lvl9 = 1;

    // Start is called before the first frame update
    void Start()
    {
        gold = CurrencyHandler.gold;
        updateAllCosts();
        updateGoldText();
    }

    // Update is called once per frame
    void Update()
    {
        // Polling every frame is what refreshes the shop after Upgrade or any other change to
        // CurrencyHandler.gold; while the value stays the same, nothing is redrawn.
        if(gold != CurrencyHandler.gold)
        {
            gold = CurrencyHandler.gold;
            updateAllCosts();
            updateGoldText();
        }
    }

    void updateGoldText()
    {
        goldTxt.text = "Gold: "+gold;
    }

    /// <summary>
    /// Repeats one step per line: it shows the level times the multiplier and enables the button
    /// only when IsEnoughGold allows that price. Example: lvl4 = 3 with gold 25 gives a label of 30
    /// and a disabled fourth button.
    /// </summary>
    void updateAllCosts()
    {
        tex1.text = "" + (lvl1 * costMultiplyer);
        if (IsEnoughGold(lvl1 * costMultiplyer))
        {
            but1.interactable = true;
        }
        else
        {
            but1.interactable = false;
        }
        tex2.text = "" + (lvl2 * costMultiplyer);
        if (IsEnoughGold(lvl2 * costMultiplyer))
        {
            but2.interactable = true;
        }
        else
        {
            but2.interactable = false;
        }
        tex3.text = "" + (lvl3 * costMultiplyer);
        if (IsEnoughGold(lvl3 * costMultiplyer))
        {
            but3.interactable = true;
        }
        else
        {
            but3.interactable = false;
        }
        tex4.text = "" + (lvl4 * costMultiplyer);
        if (IsEnoughGold(lvl4 * costMultiplyer))
        {
            but4.interactable = true;
        }
        else
        {
            but4.interactable = false;
        }
        tex5.text = "" + (lvl5 * costMultiplyer);
        if (IsEnoughGold(lvl5 * costMultiplyer))
        {
            but5.interactable = true;
        }
        else
        {
            but5.interactable = false;
        }
        tex6.text = "" + (lvl6 * costMultiplyer);
        if (IsEnoughGold(lvl6 * costMultiplyer))
        {
            but6.interactable = true;
        }
        else
        {
            but6.interactable = false;
        }
        tex7.text = "" + (lvl7 * costMultiplyer);
        if (IsEnoughGold(lvl7 * costMultiplyer))
        {
            but7.interactable = true;
        }
        else
        {
            but7.interactable = false;
        }
        tex8.text = ""+(lvl8 * costMultiplyer);
        if (IsEnoughGold(lvl8 * costMultiplyer))
        {
            but8.interactable = true;
        }
        else
        {
            but8.interactable = false;
        }
        tex9.text = "" + (lvl9 * costMultiplyer);
        if (IsEnoughGold(lvl9 * costMultiplyer))
        {
            but9.interactable = true;
        }
        else
        {
            but9.interactable = false;
        }
    }

    /// <summary>
    /// The test is inclusive, so a price equal to the gold held counts as affordable.
    /// </summary>
    public bool IsEnoughGold(int sum)
    {
      bool outcome = false;
      if(sum <= gold)
        {
            outcome = true;
        }

        return outcome;
    }
    /// <summary>
    /// Type is the line number from 1 to 9. The price uses the level before it is raised, so with
    /// the default multiplier a line at level 1 charges 10 and then shows 20. Any other Type leaves
    /// the price at 0 and changes no level. Affordability is not checked here; the shop relies on
    /// updateAllCosts having disabled the buttons it cannot pay for.
    /// </summary>
    public void Upgrade(int Type)
    {
        int priceToPay = 0;
        switch (Type)
        {
            case 1:
                priceToPay = lvl1 * costMultiplyer;
                lvl1++;
                break;
            case 2:
                priceToPay = lvl2 * costMultiplyer;
                lvl2++;
                break;
            case 3:
                priceToPay = lvl3 * costMultiplyer;
                lvl3++;
                break;
            case 4:
                priceToPay = lvl4 * costMultiplyer;
                lvl4++;
                break;
            case 5:
                priceToPay = lvl5 * costMultiplyer;
                lvl5++;
                break;
            case 6:
                priceToPay = lvl6 * costMultiplyer;
                lvl6++;
                break;
            case 7:
                priceToPay = lvl7 * costMultiplyer;
                lvl7++;
                break;
            case 8:
                priceToPay = lvl8 * costMultiplyer;
                lvl8++;
                break;
            case 9:
                priceToPay = lvl9 * costMultiplyer;
                lvl9++;
                break;
        }
        // Only the static gold is reduced here; the local gold, labels and buttons catch up in
        // Update.
        CurrencyHandler.gold -= priceToPay;
    }
}
