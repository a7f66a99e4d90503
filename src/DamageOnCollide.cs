using UnityEngine;

public class DamageOnCollide : MonoBehaviour
{
       public int damage;

       // Start is called before the first frame update
       void Start()
       {

       }

       // Update is called once per frame
       void Update()
       {

       }

       private void OnTriggerEnter(Collider other)
       {
              print($"{other.gameObject.name}");
              // Hurts any object with Health except the player; the damage is passed negated
              // because ModifyHealth treats negatives as hits.
              if (other.GetComponent<Health>() != null && other.GetComponent<PlayerBase>() == null)
              {
                     print($"damage {damage}");
                     other.GetComponent<Health>().ModifyHealth(-damage);
              }
       }
}
