/*
 * Runs three skill slots on the HUD. SelectSkill binds a troop class to a slot, shows its icon and
 * starts a cooldown; when the Countdown coroutine has drained the slot's fill image, it unlocks
 * the button and enlarges it. LaunchSkill fires the class's effect through SpecialAttackHandler
 * and restarts that slot's cooldown. Two effects cut other cooldowns short: Commander readies
 * Ranger, Barbarian and Sorcerer slots, and Bard readies Ranger, Mage, Sorcerer and Cleric slots.
 * SpecialAttackHandler also sets doubleLoadSpeed so that cooldowns run twice as fast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkillHandler : MonoBehaviour
{
    public Button btnSkill1;
    public Button btnSkill2; 
    public Button btnSkill3;

    /// <summary>
    /// Class bound to each slot; it stays "none" until SelectSkill assigns one, and Skill does
    /// nothing for "none".
    /// </summary>
    string skill1;
    string skill2; 
    string skill3;
    /// <summary>
    /// Cooldown length in seconds for each slot, taken from FetchSkillTime.
    /// </summary>
    int skillTimer1;
    int skillTimer2; 
    int skillTimer3; 
    public Image skillFill1;
    public Image skillFill2; 
    public Image skillFill3; 
    public Text txt_wait1;
    public Text txt_wait2; 
    public Text txt_wait3; 
    bool skillReady1;
    bool skillReady2;
    bool skillReady3; 
    /// <summary>
    /// Running cooldown per slot, indexed by slot number minus one. It is kept so the cooldown can
    /// be stopped when the slot is reassigned or readied early.
    /// </summary>
    Coroutine[] countdowns = new Coroutine[3];
    public SpecialAttackHandler specialAttack;
    /// <summary>
    /// Set and cleared by SpecialAttackHandler's barrier; while true, cooldowns finish in half the
    /// time.
    /// </summary>
    public bool doubleLoadSpeed = false;


    // Start is called before the first frame update
    void Start()
    {
        skill1="none"; 
        skill2="none"; 
        skill3="none"; 
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Countdown(int skillNumber)
    {
        // The slot 1 widgets are the starting values; any number other than 1 or 2 falls through
        // to slot 3.
        float duration = 0;
        Image skillFill = skillFill1;
        Text txt_skill = txt_wait1;
        Button btn_select = btnSkill1;

        if(skillNumber ==1){
             duration = skillTimer1;
             skillFill = skillFill1; 
             txt_skill = txt_wait1; 
             btn_select = btnSkill1;
        }else if(skillNumber ==2){
             duration = skillTimer2;
             skillFill =skillFill2; 
             txt_skill = txt_wait2;
             btn_select = btnSkill2; 
        }else{ 
             duration = skillTimer3;
             skillFill =skillFill3; 
             txt_skill = txt_wait3;
             btn_select = btnSkill3;
            
        }

        // The fill starts full and drains linearly: with a 10 second cooldown at 60 frames per
        // second, it loses about 0.0017 per frame and empties after about 600 frames.
        skillFill.fillAmount = 1f;
        float totalTime = 0;
        // Time.deltaTime is scaled, so a paused game with timescale 0 halts every cooldown. A
        // duration of 0 leaves the loop after a single frame.
        while (totalTime <= duration)
        {
            totalTime += Time.deltaTime;
            // Elapsed time and drain are both doubled, so the fill still empties as the loop ends,
            // only sooner: a 10 second cooldown takes 5.
            if(doubleLoadSpeed){
                totalTime += Time.deltaTime;
                skillFill.fillAmount -= 1.0f / duration * Time.deltaTime * 2; 
            }
            else{
                skillFill.fillAmount -= 1.0f / duration * Time.deltaTime;
            }
            yield return null;
        }

        // The 1.1 scale on the fill's parent marks the slot as ready; LaunchSkill sets it back to
        // 1.
        btn_select.interactable = true;
        skillFill.transform.parent.localScale = new Vector3(1.1f, 1.1f, 1.1f);

    }

    /// <summary>
    /// Assigning a class hides or shows the button, loads its icon from Resources/Skill_icons and
    /// starts a full cooldown before first use, in place of the slot's running one.
    /// </summary>
    public void SelectSkill(int slotNumber, string troopClass){
        switch (slotNumber)
        {
            case 1:
            if(troopClass == "none"){
                btnSkill1.gameObject.SetActive(false);
            }
            else{
                btnSkill1.gameObject.SetActive(true);
                btnSkill1.interactable = false;
                btnSkill1.image.sprite = Resources.Load<Sprite>("Skill_icons/"+FetchSkillIcon(troopClass));
                skillFill1.sprite = Resources.Load<Sprite>("Skill_icons/"+FetchSkillIcon(troopClass));
                skill1 = troopClass;
                skillTimer1 = FetchSkillTime(troopClass);
                // Stops the earlier cooldown so that two coroutines never drain the same fill at
                // once.
                if(countdowns[0] != null)
                    StopCoroutine(countdowns[0]);
                countdowns[0] = StartCoroutine(Countdown(1));
            }
                
            break;
            case 2:
            if(troopClass == "none"){
                btnSkill2.gameObject.SetActive(false);
            }
            else{
                btnSkill2.gameObject.SetActive(true);
                btnSkill2.interactable = false;
                btnSkill2.image.sprite = Resources.Load<Sprite>("Skill_icons/"+FetchSkillIcon(troopClass));
                skillFill2.sprite = Resources.Load<Sprite>("Skill_icons/"+FetchSkillIcon(troopClass));
                skill2 = troopClass;
                skillTimer2 = FetchSkillTime(troopClass);
                if(countdowns[1] != null)
                    StopCoroutine(countdowns[1]);
                countdowns[1] = StartCoroutine(Countdown(2));
            }
                
            break;
            case 3:
            if(troopClass == "none"){
                btnSkill3.gameObject.SetActive(false);
            }
            else{
                btnSkill3.gameObject.SetActive(true);
                btnSkill3.interactable = false;
                btnSkill3.image.sprite = Resources.Load<Sprite>("Skill_icons/"+FetchSkillIcon(troopClass));
                skillFill3.sprite = Resources.Load<Sprite>("Skill_icons/"+FetchSkillIcon(troopClass));
                skill3 = troopClass;
                skillTimer3 = FetchSkillTime(troopClass);
                if(countdowns[2] != null)
                    StopCoroutine(countdowns[2]);
                countdowns[2] = StartCoroutine(Countdown(3));
            }
                
            break;

        }
    }

    /// <summary>
    /// The effect runs first; any early readying it triggers only touches slots of other classes,
    /// and then this slot's cooldown restarts at full length. Other button numbers do nothing.
    /// </summary>
    public void LaunchSkill(int buttonNumber){
        switch(buttonNumber){
            case 1: 
            Skill(skill1);
            skillFill1.transform.parent.localScale = Vector3.one;
            btnSkill1.interactable = false;
            countdowns[0] = StartCoroutine(Countdown(1));   
            break;
            case 2: 
            Skill(skill2);
            skillFill2.transform.parent.localScale = Vector3.one;
            btnSkill2.interactable = false;
            countdowns[1] = StartCoroutine(Countdown(2));   
            break;
            case 3: 
            Skill(skill3);
            skillFill3.transform.parent.localScale = Vector3.one;
            btnSkill3.interactable = false;
            countdowns[2] = StartCoroutine(Countdown(3));  
            break;
        }
    }
    
    /// <summary>
    /// Maps a class name to its SpecialAttackHandler effect. Names not listed, including "none", do
    /// nothing. Commander and Bard also cut other slots' cooldowns short.
    /// </summary>
    public  void Skill(string troopClass){
        switch(troopClass){
            case "Knight":             
            specialAttack.Shield();
            break;
            case "Cleric": 
            specialAttack.Heal();
            break; 
            case "Ranger": 
            specialAttack.ShowerOfArrows();
            break; 
            case "Barbarian": 
            specialAttack.Smash();
            break;
            case "Commander": 
            specialAttack.Charge();
            ReadyAoESkills();
            break;
            case "Sorcerer": 
            specialAttack.FireBlast();
            break;
            case "Mage": 
            specialAttack.Barrier();
            break;
            case "Thief":
            specialAttack.Pickpocket();
            break;
            case "Bard": 
            specialAttack.BattleTune();
            ReadyAllSkills();
            break;
        }
    }

    /// <summary>
    /// Cooldown seconds per class, from Thief's 1 to 30 for Cleric, Commander and Bard; an unknown
    /// name gives 0.
    /// </summary>
    public int FetchSkillTime(string troopClass){
        switch(troopClass){
            case "Knight":                      
            return 20; 
            case "Cleric":                      
            return 30; 
            case "Ranger":                      
            return 10; 
            case "Barbarian":                      
            return 10; 
            case "Commander":                      
            return 30; 
            case "Sorcerer":                      
            return 10; 
            case "Mage":                      
            return 20; 
            case "Thief":                      
            return 1; 
            case "Bard":                      
            return 30; 
        }
        return 0; 
    }

    /// <summary>
    /// Icon file name under Resources/Skill_icons for each class; an unknown name gives an empty
    /// name.
    /// </summary>
    public string FetchSkillIcon(string troopClass){
        switch(troopClass){
            case "Knight":                      
            return "shield"; 
            case "Cleric":                      
            return "heal"; 
            case "Ranger":                      
            return "showerofarrows"; 
            case "Barbarian":                      
            return "smash"; 
            case "Commander":                      
            return "charge"; 
            case "Sorcerer":                      
            return "fireblast"; 
            case "Mage":                      
            return "barrier"; 
            case "Thief":                      
            return "pickpocket"; 
            case "Bard":                      
            return "battletune"; 
        }
        return ""; 
    }

    /// <summary>
    /// Readying unlocks the button, clears the fill and stops a countdown still running for that
    /// slot.
    /// </summary>
    public void ReadyAoESkills(){
        // The slot classes are copied into an array so one loop can test each slot; only Ranger,
        // Barbarian and Sorcerer slots are readied, so a Ranger in slot 2 gets its button back at
        // once.
        string[] skills = new string[3];
        skills[0] = skill1;
        skills[1] = skill2;
        skills[2] = skill3;
        for(int s =0; s<3; s++){
            if(skills[s]== "Ranger" || skills[s]=="Barbarian" || skills[s]=="Sorcerer"){
                StopCoroutine(countdowns[s]);
                if(s ==0){
                    btnSkill1.interactable = true;
                    // An empty fill is the same state a finished countdown leaves.
                    skillFill1.fillAmount = 0;
                    skillFill1.transform.parent.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }else if(s == 1){
                    btnSkill2.interactable = true;
                     skillFill2.fillAmount = 0;
                     skillFill2.transform.parent.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }else if(s == 2){
                    btnSkill3.interactable = true;
                     skillFill3.fillAmount = 0;
                     skillFill3.transform.parent.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }
            }
        }
    }
    /// <summary>
    /// Works like ReadyAoESkills but covers Ranger, Mage, Sorcerer and Cleric slots; Skill calls it
    /// after Bard's effect.
    /// </summary>
    public void ReadyAllSkills(){
        string[] skills = new string[3];
        skills[0] = skill1;
        skills[1] = skill2;
        skills[2] = skill3;
        for(int s =0; s<3; s++){
            // A Bard slot is not in this list, so the Bard's own cooldown is left running.
            if(skills[s]== "Ranger" || skills[s]=="Mage" || skills[s]=="Sorcerer" || skills[s] == "Cleric"){
                StopCoroutine(countdowns[s]);
                if(s ==0){
                    btnSkill1.interactable = true;
                    skillFill1.fillAmount = 0;
                    skillFill1.transform.parent.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }else if(s == 1){
                    btnSkill2.interactable = true;
                    skillFill2.fillAmount = 0;
                    skillFill2.transform.parent.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }else if(s == 2){
                    btnSkill3.interactable = true;
                    skillFill3.fillAmount = 0;
                    skillFill3.transform.parent.localScale = new Vector3(1.1f, 1.1f, 1.1f);
                }
            }
        }
    }

}
