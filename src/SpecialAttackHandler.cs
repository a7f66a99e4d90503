/*
 * Carries out the nine skill effects fired by SkillHandler. Each public method turns on an effect
 * object, applies damage or a buff scaled by player.level, and starts a coroutine that counts
 * scaled game time, then undoes the buff and hides the object. Buffs that are undone later keep
 * their earlier values in the saved fields between those two steps. Start looks up the three
 * friendly squads by child name under the player's parent, so Charge and BattleTune depend on it
 * having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpecialAttackHandler : MonoBehaviour
{

    public GameObject triangelCollider;
    public GameObject cylinderCollider;
    public GameObject ballCollider;
    public GameObject barrierCollider;
    public GameObject healing;
    public GameObject SmashCollider;
    public GameObject charge; 
    public GameObject tune; 
    public GameObject pickpocket;
    public PlayerBase player;
    public SkillHandler skillHandler; 

    /// <summary>
    /// Values captured when a buff starts and restored when its coroutine ends.
    /// </summary>
    float savedMovementSpeed = 0f;
    float savedCooldown1 = 0f;
    float savedCooldown2 = 0f;
    float savedCooldown3 = 0f;
    float savedDamage1 = 0f;
    float savedDamage2 = 0f;
    float savedDamage3 = 0f;

    FriendlySquad squad1;
    FriendlySquad squad2;
    FriendlySquad squad3;
    // Start is called before the first frame update
    void Start()
    {
        // Needs objects named exactly "Squad 1" to "Squad 3" beside the player; if one is missing,
        // Find returns null and the GetComponent call throws.
        squad1 = player.transform.parent.Find("Squad 1").GetComponent<FriendlySquad>();
        squad2 = player.transform.parent.Find("Squad 2").GetComponent<FriendlySquad>();
        squad3 = player.transform.parent.Find("Squad 3").GetComponent<FriendlySquad>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowerOfArrows(){
        cylinderCollider.SetActive(true);
        // Damage is 5 per level plus 5, so level 3 gives 20.
        int damage = player.level * 5+5;
        cylinderCollider.GetComponentInChildren<DamageOnCollide>().damage = damage;
        // Places the arrow volume 10 units above the player's movement target.
        Vector3 newPosition = new Vector3(player.GetComponent<PlayerMovement>().target.position.x, player.GetComponent<PlayerMovement>().target.position.y + 10, player.GetComponent<PlayerMovement>().target.position.z);
        cylinderCollider.transform.position = newPosition;
        cylinderCollider.GetComponent<ParticleSystem>().Play();
        StartCoroutine(Countdown(2f, cylinderCollider));
    }
    /// <summary>
    /// Used only by ShowerOfArrows; the object needs a ParticleSystem, which is stopped before the
    /// object is hidden.
    /// </summary>
    private IEnumerator Countdown(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        totalTime += Time.deltaTime;
        yield return null;
    }
    collider.GetComponent<ParticleSystem>().Stop();
    collider.SetActive(false);
    }
 
    public void Shield(){
        ballCollider.SetActive(true);
        // Resistance is 0 while the shield lasts and is set to 1 afterwards; the shield lasts 5
        // seconds per level, so 15 at level 3.
        player.GetComponent<Health>().resistance = 0;
        StartCoroutine(CountdownShield(player.level * 5, ballCollider));
    }
    private IEnumerator CountdownShield(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        // Spins 1 degree per axis each frame, so the spin speed follows the frame rate.
        collider.transform.Rotate(1f,1f,1f);
        totalTime += Time.deltaTime;
        yield return null;
    }
    player.GetComponent<Health>().resistance = 1;
    collider.SetActive(false);
    }

    public void Heal(){
        healing.SetActive(true);
        // Passes the full maxHealth as the amount of change.
        player.GetComponent<Health>().ModifyHealth(player.GetComponent<Health>().maxHealth);
        StartCoroutine(CountdownHealing(2f, healing));
    }
    private IEnumerator CountdownHealing(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        collider.transform.Rotate(0f,0f,1f);
        totalTime += Time.deltaTime;
        yield return null;
    }
    collider.SetActive(false);
    }

    public void Smash(){
        SmashCollider.SetActive(true);
        // Damage is 7 per level, so level 3 gives 21.
        int damage = player.level * 7;
        SmashCollider.GetComponentInChildren<DamageOnCollide>().damage = damage;
        StartCoroutine(CountdownSmash(2f, SmashCollider));
    }
    private IEnumerator CountdownSmash(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        totalTime += Time.deltaTime;
        yield return null;
    }
    collider.SetActive(false);
    }

    public void Charge(){
        charge.SetActive(true);
        // For 2 seconds per level, the player's speed rises by half and each squad's attack
        // cooldown is halved, so a cooldown of 2 becomes 1.
        savedMovementSpeed = player.GetComponent<PlayerMovement>().movementSpeed;
        player.GetComponent<PlayerMovement>().movementSpeed = player.GetComponent<PlayerMovement>().movementSpeed *1.5f;
        savedCooldown1 =squad1.attackCooldown;
        savedCooldown2 =squad2.attackCooldown;
        savedCooldown3 =squad3.attackCooldown;
        squad1.attackCooldown = squad1.attackCooldown *0.5f;
        squad2.attackCooldown = squad2.attackCooldown *0.5f;
        squad3.attackCooldown = squad3.attackCooldown *0.5f;

        StartCoroutine(CountdownCharge(player.level*2, charge));
    }
    private IEnumerator CountdownCharge(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        collider.transform.Rotate(0f,0f,1f);
        totalTime += Time.deltaTime;
        yield return null;
    }
    player.GetComponent<PlayerMovement>().movementSpeed = savedMovementSpeed;
    squad1.attackCooldown = savedCooldown1;
    squad2.attackCooldown = savedCooldown2;
    squad3.attackCooldown = savedCooldown3;
    collider.SetActive(false);
    }

    public void FireBlast(){
        triangelCollider.SetActive(true);
        // Damage is 10 per level, so level 3 gives 30.
        int damage = player.level * 10;
        triangelCollider.GetComponentInChildren<DamageOnCollide>().damage = damage;
        StartCoroutine(CountdownFireblast(2f, triangelCollider));
    }
    private IEnumerator CountdownFireblast(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        totalTime += Time.deltaTime;
        yield return null;
    }
    collider.SetActive(false);
    }

    public void Barrier(){
        barrierCollider.SetActive(true);
        player.GetComponent<Health>().resistance = 0.5f;
        // Makes SkillHandler cooldowns run at double speed, and sets resistance to 0.5, for 2
        // seconds per level.
        skillHandler.doubleLoadSpeed = true; 
        StartCoroutine(CountdownBarrier(player.level * 2, barrierCollider));
    }
    private IEnumerator CountdownBarrier(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        collider.transform.Rotate(0f,1f,0f);
        totalTime += Time.deltaTime;
        yield return null;
    }
    player.GetComponent<Health>().resistance = 1;
    skillHandler.doubleLoadSpeed = false; 
    collider.SetActive(false);
    }

    public void Pickpocket()
    {
        pickpocket.SetActive(true);
        StartCoroutine(CountdownPickpocket(player.level * 2, pickpocket));
    }
    private IEnumerator CountdownPickpocket(float duration, GameObject collider)
    {
    float totalTime = 0;
    float scaleFactor = 1;
    while (totalTime <= duration)
    {
        // Shrinks the pickpocket object linearly from scale 1 toward 0 over the duration: at level
        // 2 this takes 4 seconds, losing 0.25 of scale per second.
        scaleFactor -=  1.0f / duration * Time.deltaTime;
        pickpocket.transform.localScale = new Vector3(scaleFactor,scaleFactor,scaleFactor);
        totalTime += Time.deltaTime;
        yield return null;
    }
    collider.SetActive(false);
    }

    public void BattleTune()
    {
        tune.SetActive(true);
        // Each squad's damage rises by half for 2 seconds per level and is then restored from
        // these saved copies.
        savedDamage1 = squad1.damage;
        savedDamage2 = squad2.damage;
        savedDamage3 = squad3.damage; 
        squad1.damage = squad1.damage *1.5f;
        squad2.damage = squad2.damage *1.5f;
        squad3.damage = squad3.damage *1.5f;
        StartCoroutine(CountdownTune(player.level * 2, tune));
    }
    private IEnumerator CountdownTune(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        collider.transform.Rotate(0f,0f,1f);
        totalTime += Time.deltaTime;
        yield return null;
    }
    squad1.damage = savedDamage1;
    squad2.damage = savedDamage2;
    squad3.damage = savedDamage3;
    collider.SetActive(false);
    }
}
