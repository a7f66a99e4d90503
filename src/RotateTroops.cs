/*
 * Orbits the troop placement points around the hero while a turn is held. right or left sets a
 * signed speed and starts motion, stop ends it, and Update rotates each place about the hero's up
 * axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class RotateTroops : MonoBehaviour
{

    public float rotationSpeed = 20;
    public bool clockwise = true;
    public GameObject hero;
    public bool moving;

    public float rotationSpeedmodified;

    public List<GameObject> troopPlaces;
    public List<FriendlySquad> troops;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            foreach (FriendlySquad troop in troops)
            {
                // This component only ever sets the flag to true.
                troop.rotating = true;
            }
            foreach (GameObject troopPlace in troopPlaces)
            {
                // Speed is in degrees per second of scaled time; at 20, each place sweeps a full
                // circle in 18 seconds.
                troopPlace.transform.RotateAround(hero.transform.position, hero.transform.up, rotationSpeedmodified * Time.deltaTime);
            }
        }
    }

    public void right()
    {
        rotationSpeedmodified = -rotationSpeed;
        moving = true;
    }

    public void left()
    {
        rotationSpeedmodified = rotationSpeed;
        moving = true;
    }

    public void stop()
    {
        moving = false; 
    }
}
