// Stand-in for the Unity engine, written from its callers in src/, example/ and tests/: not the engine, nor a port of it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent => parentTransform;

        public Vector3 lossyScale => parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform is null ? value : Vector3.Scale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), Vector3.Inverse(parentTransform.lossyScale));
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 up => rotation * Vector3.up;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 oldPosition = position;
            Quaternion oldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            // With worldPositionStays set, this stub restores only world position and rotation.
            // Unity also adjusts localScale so the world scale stays the same; here localScale is
            // left as it was, so lossyScale changes with the new parent.
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
            }
        }

        // Finds a direct child by name, inactive ones included.
        public Transform Find(string childName) => children.FirstOrDefault(child => child.name == childName);

        // Turns about the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }
}
