/*
 * Mirrors a Health onto a Slider every frame, copying both max and current values. It also turns
 * the bar toward the main camera, flipped 180° so its front shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
       public Health health;
       public Slider slider;

       private void Update()
       {
              slider.maxValue = health.maxHealth;
              slider.value = health.currentHealth;


              Vector3 cameraDirection = (Camera.main.transform.position - transform.position);
              transform.rotation = Quaternion.LookRotation(cameraDirection) * Quaternion.Euler(0, 180, 0);
       }
}
