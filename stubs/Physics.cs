// Stand-in for the Unity engine, not the engine itself: a small physics in the x-y plane. Bodies
// fall, overlaps are pushed apart and stopped (no bounce, friction or rotation), and each new
// contact sends OnCollisionEnter to the scripts of both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotation = 112,
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        internal Vector3 velocity;
    }

    public class Collider : Component
    {
    }

    /// <summary>Its radius is half the object's scale.</summary>
    public class SphereCollider : Collider
    {
    }

    /// <summary>Its half extents are half the object's scale.</summary>
    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    internal static class Physics
    {
        const float Gravity = 9.81f;
        /// <summary>How far apart two colliders may be and still touch, so that a resting contact stays one contact.</summary>
        const float Margin = 0.01f;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() => touching.Clear();

        internal static void Step(float dt)
        {
            List<Collider> colliders = Engine.Active.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            foreach (Collider c in colliders)
            {
                Rigidbody body = Body(c);
                if (body == null) continue;
                body.velocity.y -= Gravity * dt;
                c.transform.position += dt * body.velocity;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((Body(a) == null && Body(b) == null) || !Contact(a, b, out Vector3 n, out float depth)) continue;
                    Push(a, n, depth, Body(b) == null ? 1f : 0.5f);
                    Push(b, -1f * n, depth, Body(a) == null ? 1f : 0.5f);
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Send(a, b);
                    Send(b, a);
                }
            }
            touching = now;
        }

        /// <summary>The body that gravity and pushes move: one whose height is not frozen.</summary>
        static Rigidbody Body(Collider c)
        {
            Rigidbody body = c.GetComponent<Rigidbody>();
            return body != null && (body.constraints & RigidbodyConstraints.FreezePositionY) == 0 ? body : null;
        }

        static void Push(Collider c, Vector3 n, float depth, float share)
        {
            Rigidbody body = Body(c);
            if (body == null || depth <= 0) return;
            c.transform.position += depth * share * n;
            body.velocity = new Vector3(0, 0, 0);
        }

        static void Send(Collider to, Collider other)
        {
            foreach (MonoBehaviour script in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                script.Call("OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }

        /// <summary>Whether a and b touch; n points from b to a, depth is how far they overlap.</summary>
        static bool Contact(Collider a, Collider b, out Vector3 n, out float depth)
        {
            n = new Vector3(0, 1, 0);
            depth = 0;
            if (a is BoxCollider && b is BoxCollider) return false;
            if (a is BoxCollider)
            {
                bool hit = Contact(b, a, out n, out depth);
                n = -1f * n;
                return hit;
            }
            Vector3 p = a.transform.position, q = b.transform.position, half = 0.5f * b.transform.localScale;
            float r = a.transform.localScale.x / 2, reach = b is SphereCollider ? r + half.x : r;
            float dx = p.x - q.x, dy = p.y - q.y;
            if (b is BoxCollider)
            {
                float outX = Math.Abs(dx) - half.x, outY = Math.Abs(dy) - half.y;
                if (outX < 0 && outY < 0)
                {
                    // The centre is inside the box: out through the nearer side.
                    n = outX > outY ? new Vector3(Math.Sign(dx), 0, 0) : new Vector3(0, Math.Sign(dy), 0);
                    depth = r - Math.Max(outX, outY);
                    return true;
                }
                dx -= Math.Clamp(dx, -half.x, half.x);
                dy -= Math.Clamp(dy, -half.y, half.y);
            }
            float d = (float)Math.Sqrt(dx * dx + dy * dy);
            if (d > 0) n = new Vector3(dx / d, dy / d, 0);
            depth = reach - d;
            return depth > -Margin;
        }
    }
}
