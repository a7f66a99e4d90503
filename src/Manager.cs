/*
 * Pause control: Update copies the timescale field into Unity's global Time.timeScale every frame,
 * so a pause takes effect from the next frame.
 */
using UnityEngine;

public class Manager : MonoBehaviour
{
    public float timescale = 1;

    public void Update()
    {
        Time.timeScale = timescale;
    }

    public void PauseGame()
    {
        timescale = 0;
    }

    public void ResumeGame()
    {
        timescale = 1;
    }
}
