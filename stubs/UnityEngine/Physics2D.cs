// Stand-in for the Unity engine, not Unity's code: plain 2D physics. Bodies have mass 1 and keep a
// velocity that each force changes by force x step; no gravity, no collision solving. Which layers a
// collider touches is set by the host.
using System;

namespace UnityEngine
{
    public static class LayerMask
    {
        /// <summary>Layer names by number, as the project's settings declare them.</summary>
        public static readonly string[] layers = new string[32];

        static LayerMask() => layers[0] = "Default";

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var name in layerNames)
            {
                int layer = Array.IndexOf(layers, name);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public class Collider2D : Component
    {
        public int touchingLayers;
        public bool IsTouchingLayers(int layerMask = ~0) => (touchingLayers & layerMask) != 0;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class ConstantForce2D : Component
    {
        public Vector2 force;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2 pending;

        public void AddForce(Vector2 force) => pending += force;
    }

    public static class Physics2D
    {
        /// <summary>One physics step: each body takes its added and constant forces, then moves.</summary>
        public static void Simulate(float step)
        {
            foreach (var g in GameObject.all)
            {
                var body = g.GetComponent<Rigidbody2D>();
                if (body == null)
                {
                    continue;
                }
                body.velocity += (body.pending + (g.GetComponent<ConstantForce2D>()?.force ?? new Vector2())) * step;
                body.pending = new Vector2();
                g.transform.position += (Vector3)(body.velocity * step);
            }
        }
    }
}
