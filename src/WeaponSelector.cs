using UnityEngine;

/// <summary>
/// Holds the three tier objects set in the scene; no behaviour of its own.
/// </summary>
public class WeaponSelector : MonoBehaviour
{
    public GameObject tier1;
    public GameObject tier2;
    public GameObject tier3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
