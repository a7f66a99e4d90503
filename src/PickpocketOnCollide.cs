/*
 * Slows enemies that pass through a trigger. On entry, an enemy's gold drop is doubled, its
 * squad's attack cooldown grows by half and its speed is halved, and a pickpocket effect shows
 * under it for about a second. On exit, the gold is halved back and the saved squad values are
 * written back onto the leaving enemy. Only one pair of saved values is kept, so it holds whatever
 * the most recently entered enemy had.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickpocketOnCollide : MonoBehaviour
{
    public GameObject pickpocket;
    public PlayerBase player;

    /// <summary>
    /// Filled on each enemy entry and read on exit; a later entry overwrites an earlier one.
    /// </summary>
    float savedAttackCooldown = 0f;
    float savedMovementSpeed = 0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other) 
    {
        print(other.gameObject.name);
        if(other.GetComponent<EnemyBase>() != null)
        {
            // Exit halves the gold with rounding, so 7 becomes 14 here and 7 again on exit.
            other.GetComponent<EnemyBase>().goldDrop = other.GetComponent<EnemyBase>().goldDrop * 2;
            savedAttackCooldown = other.GetComponent<EnemySquad>().attackCooldown;
            savedMovementSpeed = other.GetComponent<EnemySquad>().movementSpeed;
            other.GetComponent<EnemySquad>().attackCooldown = other.GetComponent<EnemySquad>().attackCooldown * 1.5f;
            other.GetComponent<EnemySquad>().movementSpeed = other.GetComponent<EnemySquad>().movementSpeed * 0.5f;
            Vector3 newPosition = new Vector3(other.transform.position.x, other.transform.position.y -0.5f, other.transform.position.z);
            pickpocket.SetActive(true);
            // The countdown hides the effect after a bit over one second of scaled game time, even
            // if the enemy is still inside.
            StartCoroutine(Countdown(1f, pickpocket));
            pickpocket.transform.position = newPosition; 
        }
    }

    void OnTriggerExit(Collider other) 
    {
       // As on enter, only an enemy is touched; its own EnemySquad gets the saved values back.
       if(other.GetComponent<EnemyBase>() != null)
       {
           other.GetComponent<EnemyBase>().goldDrop = Mathf.RoundToInt(other.GetComponent<EnemyBase>().goldDrop* 0.5f);
           other.GetComponent<EnemySquad>().attackCooldown = savedAttackCooldown;
           other.GetComponent<EnemySquad>().movementSpeed = savedMovementSpeed;
           pickpocket.SetActive(false);
       }
    }

    private IEnumerator Countdown(float duration, GameObject collider)
    {
    float totalTime = 0;
    while (totalTime <= duration)
    {
        totalTime += Time.deltaTime;
        yield return null;
    }

    collider.SetActive(false);
    }

}
