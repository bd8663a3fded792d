// A plain stand-in for Unity's 2D physics, not Unity's code: no simulation, bodies are not moved.
// Every collider is a circle of a radius around its object's position; triggers are sent each physics step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
        internal bool Overlaps(Vector2 point, float r) => ((Vector2)transform.position - point).magnitude <= radius + r;
        public bool IsTouchingLayers(int layerMask) => Physics2D.Colliders(layerMask).Any(c => c != this && c.Overlaps(transform.position, radius));
    }

    public class CircleCollider2D : Collider2D { }
    public class CapsuleCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0 };
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        // layer names get numbers on first use
        public static int NameToLayer(string name)
        {
            // Unity's NameToLayer gives -1 for a name not set up as a layer; here every new name
            // gets the next number after Default's 0.
            if (!layers.TryGetValue(name, out int layer)) layers[name] = layer = layers.Count;
            return layer;
        }

        public static int GetMask(params string[] names) => names.Aggregate(0, (mask, name) => mask | 1 << NameToLayer(name));
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static Collider2D[] Colliders(int layerMask = -1) => GameObject.all.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
            .SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Colliders(layerMask).Where(c => c.Overlaps(point, radius)).ToArray();

        // the nearest collider that the segment passes through
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (Collider2D c in Colliders(layerMask))
            {
                Vector2 to = (Vector2)c.transform.position - origin;
                float along = System.Math.Clamp(to.x * d.x + to.y * d.y, 0, distance);
                if (along < nearest && c.Overlaps(origin + d * along, 0)) { nearest = along; hit.collider = c; }
            }
            return hit;
        }

        // OnTriggerEnter2D and OnTriggerExit2D for pairs where one is a trigger, sent to both objects
        internal static void Step()
        {
            // Unity sends these only when one of the pair has a Rigidbody2D, and also sends
            // OnTriggerStay2D each step the pair keeps touching; this stub needs no body and has
            // no Stay message.
            Collider2D[] all = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j].transform.position, all[j].radius))
                        now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Except(touching).ToArray()) Send(a, b, "OnTriggerEnter2D");
            foreach (var (a, b) in touching.Except(now).ToArray()) Send(a, b, "OnTriggerExit2D");
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Send(Collider2D a, Collider2D b, string message)
        {
            a.gameObject.Send(message, b);
            b.gameObject.Send(message, a);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public void AddForce(Vector2 force) => velocity += force * (Time.fixedDeltaTime / mass);
    }

    public class PlatformEffector2D : Behaviour
    {
        public float rotationalOffset;
    }
}
