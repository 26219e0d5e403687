// Stands in for the Unity engine: plain axis-aligned 2D physics and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezePosition = 3,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale = 1;
        public float mass = 1;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force) => velocity += force / mass * Host.fixedStep;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal Vector2 center => (Vector2)transform.position + offset;
        internal virtual Vector2 extents => Vector2.zero;

        // How far a point lies outside the collider.
        internal virtual float Distance(Vector2 point) =>
            (point - new Vector2(Mathf.Clamp(point.x, center.x - extents.x, center.x + extents.x), Mathf.Clamp(point.y, center.y - extents.y, center.y + extents.y))).magnitude;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 extents => size / 2;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 extents => new Vector2(radius, radius);
        internal override float Distance(Vector2 point) => (point - center).magnitude - radius;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // Each name gets a user layer of its own, from 8 up.
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }
    }

    public static class Physics2D
    {
        const float gravity = -9.81f, skin = 1e-4f;
        static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignoredPairs.Add((collider1, collider2));
            ignoredPairs.Add((collider2, collider1));
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Distance(point) <= radius);

        internal static void Reset()
        {
            ignoredLayers.Clear();
            ignoredPairs.Clear();
            touching.Clear();
        }

        static List<Collider2D> Colliders() =>
            Host.InScene().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();

        static bool Ignored(Collider2D a, Collider2D b) =>
            ignoredPairs.Contains((a, b)) || ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer));

        static bool Overlap(Collider2D a, Collider2D b, int axis) =>
            Math.Abs(a.center[axis] - b.center[axis]) < a.extents[axis] + b.extents[axis] - skin;

        // Moves each body by its velocity, one axis at a time, stopping at solid colliders, then
        // sends the trigger messages.
        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Host.InScene().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody2D>()).ToList())
            {
                Vector2 v = body.velocity + new Vector2(0, gravity * body.gravityScale * dt);
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0) v.x = 0;
                if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0) v.y = 0;
                for (int axis = 0; axis < 2; axis++)
                {
                    float move = v[axis] * dt;
                    foreach (Collider2D own in body.GetComponents<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                        foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject && !Ignored(own, c)))
                        {
                            if (!Overlap(own, other, 1 - axis) || Overlap(own, other, axis)) continue;
                            float gap = Math.Abs(other.center[axis] - own.center[axis]) - own.extents[axis] - other.extents[axis];
                            if (Math.Sign(other.center[axis] - own.center[axis]) == Math.Sign(move) && Math.Abs(move) > gap)
                                move = Math.Sign(move) * gap;
                        }
                    if (move != v[axis] * dt) v[axis] = 0;
                    Vector3 p = body.transform.position;
                    p[axis] += move;
                    body.transform.position = p;
                }
                body.velocity = v;
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || !a.enabled || !b.enabled || a.gameObject == b.gameObject || Ignored(a, b)
                        || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null
                        || !Overlap(a, b, 0) || !Overlap(a, b, 1)) continue;
                    now.Add((a, b));
                    string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>()) m.Send(message, b);
                    foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>()) m.Send(message, a);
                }
            touching = now;
        }
    }
}
