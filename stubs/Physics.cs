// Stand-in for the engine's 2D and 3D physics components: bodies keep velocity, forces and drag
// for Engine's step; colliders are boxes (a circle by its radius), turned with their object; a body
// stops at the face of a solid that has no body, unless IgnoreCollision keeps the pair apart.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, drag, gravityScale = 1;
        public bool fixedAngle;
        internal Vector2 force;

        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass;
            else force += f;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        /// <summary>Degrees a second about each axis.</summary>
        public Vector3 spin;
        public void AddRelativeTorque(Vector3 torque) => spin += torque / mass;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        internal virtual Vector2 Extents => size / 2;
    }

    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 Extents => new Vector2(radius, radius);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    /// <summary>While on, holds its connected body: no force moves it.</summary>
    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance) => Engine.Raycast(origin, direction * distance);
        public static void IgnoreCollision(Collider2D a, Collider2D b) => Engine.ignored.Add((a, b));
    }
}
