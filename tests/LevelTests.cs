using System;
using UnityEngine;
using Object = UnityEngine.Object;

// Each test starts from the example's level: its first frame spawns the enemies, the second starts them.
public abstract class LevelTests : IDisposable
{
    protected readonly PlayerBase hero;

    protected LevelTests()
    {
        Engine.Reset();
        CurrencyHandler.gold = 0;
        Level.Build();
        Engine.Frame();
        Engine.Frame();
        hero = Object.FindObjectOfType<PlayerBase>();
    }

    public void Dispose() => Engine.Reset();

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    // Frames from one hit on this health to the next.
    protected static int FramesBetweenHits(Health health)
    {
        float last = health.currentHealth;
        int frames = 0, hits = 0;
        while (hits < 2 && frames < 600)
        {
            Engine.Frame();
            frames++;
            if (health.currentHealth != last)
            {
                if (++hits == 1)
                    frames = 0;
                last = health.currentHealth;
            }
        }
        return frames;
    }
}
