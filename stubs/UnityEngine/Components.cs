// Stand-in for the Unity engine, written from its callers in src/, example/ and tests/: not the engine, nor a port of it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();
    }

    public class Canvas : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    // Keeps what it was asked to draw; Engine.DrawGizmos fills it.
    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(string shape, Vector3 a, Vector3 b, Color color)> drawn = new List<(string, Vector3, Vector3, Color)>();

        public static void DrawCube(Vector3 center, Vector3 size) => drawn.Add(("cube", center, size, color));

        public static void DrawWireCube(Vector3 center, Vector3 size) => drawn.Add(("wire cube", center, size, color));

        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add(("line", from, to, color));
    }
}
