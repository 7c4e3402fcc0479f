// Stand-in for the Unity engine, written from the calls in src/: bodies and box colliders. There
// are no forces and no gravity; Engine reports the overlaps of boxes.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A body moved by its scripts. Its position and rotation are its transform's.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool freezeRotation;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>
    /// A box of the given size around its object's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            Vector3 reach = (size + other.size) * 0.5f;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }
    }

    /// <summary>
    /// What a collision message hands over: the other collider.
    /// </summary>
    public class Collision
    {
        public Collider collider;
    }
}
