/*
 * Draws an editor gizmo at the object's position: a half-transparent filled box of the given size,
 * outlined in the same color at full opacity.
 */
using UnityEngine;

public class Marker : MonoBehaviour
{
    public Vector3 size = new Vector3(1, 2, 1);
    public Color color = Color.green;

    void OnDrawGizmos() 
    {
        Color c = color;
        c.a = .5f;
        Gizmos.color = c;
        Gizmos.DrawCube(transform.position, size);

        Gizmos.color = color;
        Gizmos.DrawWireCube(transform.position, size);

    }
}
