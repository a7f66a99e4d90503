/*
 * Lets a squad be switched to one of nine named classes. ChangeUnit maps the class name to a troop
 * type and a highlight colour. It passes the type and the name to the Squad found on this object
 * at Start, writes the name into the squad's SquadClass component, and tints the UI image given
 * through setUIimage. UnselectSquad sets that tint back to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class TroopHandler : MonoBehaviour
{
    public Squad squad;
    public GameObject troop1;
    public GameObject troop2;
    public GameObject troop3;
    public GameObject troop4;
    public GameObject troop5;
    public Image uiImage;

    // Start is called before the first frame update
    void Start()
    {
        // Squad is taken from this same GameObject, so ChangeUnit needs Start to have run and a
        // Squad component to be present.
        squad = this.GetComponent<Squad>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Must be called before ChangeUnit or UnselectSquad, because both write to this image's
    /// colour.
    /// </summary>
    public void setUIimage(Image ui)
    {
        uiImage = ui;
    }

    public void UnselectSquad()
    {
        // Only the tint is reset; the squad's class and type keep their last values.
        uiImage.color = Color.white;
    }

    public void ChangeUnit(string unit)
    {
        // Colours follow the troop type: Melee classes turn the image red, Magic classes blue and
        // Ranged classes green. Matching is case-sensitive, and a name that matches no case falls
        // through without changing anything.
        switch(unit) 
        {
            case "Knight":
                squad.ChangeType(Enum.TroopType.Melee);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.red;
                break;
            case "Cleric":
                squad.ChangeType(Enum.TroopType.Magic);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.blue;
                break;
            case "Ranger":
                squad.ChangeType(Enum.TroopType.Ranged);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.green;
                break;
            case "Barbarian":
                squad.ChangeType(Enum.TroopType.Melee);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.red;
                break;
            case "Sorcerer":
                squad.ChangeType(Enum.TroopType.Magic);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.blue;
                break;
            case "Mage":
                squad.ChangeType(Enum.TroopType.Magic);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.blue;
                break;
            case "Commander":
                squad.ChangeType(Enum.TroopType.Melee);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.red;
                break;
            case "Thief": 
                squad.ChangeType(Enum.TroopType.Ranged);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.green;
                break;
            case "Bard":
                squad.ChangeType(Enum.TroopType.Ranged);
                squad.SelectClass(unit);
                squad.GetComponent<SquadClass>().squadClass = unit;
                uiImage.color = Color.green;
                break;
        }
    }
}
