// Stand-in for the Unity engine, written from its callers in src/, example/ and tests/: not the engine, nor a port of it.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        // Accepted; the stand-in's moves never collide.
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        internal virtual Vector3 Box => new Vector3(1, 2, 1);

        // Boxes centred on the objects, scaled, not turned.
        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            Vector3 reach = (Vector3.Scale(Box, transform.lossyScale) + Vector3.Scale(other.Box, other.transform.lossyScale)) / 2;
            return Math.Abs(gap.x) < Math.Abs(reach.x) && Math.Abs(gap.y) < Math.Abs(reach.y) && Math.Abs(gap.z) < Math.Abs(reach.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Box => size;
    }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        // Moves and stands on flat ground at y = 0.
        public void Move(Vector3 motion)
        {
            Vector3 next = transform.position + motion;
            isGrounded = next.y <= 0;
            if (isGrounded)
                next.y = 0;
            transform.position = next;
        }
    }
}
