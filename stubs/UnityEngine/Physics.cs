// Stand-in for the game engine's 2D physics (UnityEngine). There is no simulation: a Rigidbody2D only holds
// its values and moves nothing. The host says when two colliders meet and part; the stand-in then sends the
// trigger or collision messages to both sides, and Stay every frame while they touch. The one collision
// response kept: bodies that meet something solid stop (a landing ends a jump's speed) before the messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum CollisionDetectionMode2D { Discrete, Continuous }
    public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyType2D bodyType;
        public bool simulated = true;
        public RigidbodyConstraints2D constraints;
        public CollisionDetectionMode2D collisionDetectionMode;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        private static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
        private static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        private static readonly List<(Collider2D a, Collider2D b)> contacts = new List<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            if (ignore) { ignoredLayers.Add((layer1, layer2)); ignoredLayers.Add((layer2, layer1)); }
            else { ignoredLayers.Remove((layer1, layer2)); ignoredLayers.Remove((layer2, layer1)); }
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true)
        {
            if (ignore) { ignoredPairs.Add((collider1, collider2)); ignoredPairs.Add((collider2, collider1)); }
            else { ignoredPairs.Remove((collider1, collider2)); ignoredPairs.Remove((collider2, collider1)); }
        }

        // Host: two colliders touch. Returns false where the ignore rules, a disabled collider or an
        // inactive object say no.
        public static bool Meet(Collider2D a, Collider2D b)
        {
            if (!Allowed(a, b)) return false;
            if (!Touching(a, b))
            {
                if (!a.isTrigger && !b.isTrigger)
                    foreach (Rigidbody2D body in new[] { a.GetComponent<Rigidbody2D>(), b.GetComponent<Rigidbody2D>() })
                        if (body != null) body.velocity = Vector2.zero;
                contacts.Add((a, b));
                Send(a, b, "Enter");
            }
            return true;
        }

        // Host: two colliders part.
        public static void Part(Collider2D a, Collider2D b)
        {
            if (!Touching(a, b)) return;
            contacts.RemoveAll(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
            if (a && b) Send(a, b, "Exit");
        }

        private static bool Touching(Collider2D a, Collider2D b) =>
            contacts.Any(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));

        internal static void SendStays()
        {
            contacts.RemoveAll(c => !c.a || !c.b);
            foreach ((Collider2D a, Collider2D b) c in contacts.ToList())
                if (Allowed(c.a, c.b)) Send(c.a, c.b, "Stay");
        }

        internal static void Reset()
        {
            ignoredLayers.Clear();
            ignoredPairs.Clear();
            contacts.Clear();
        }

        private static bool Allowed(Collider2D a, Collider2D b) =>
            a && b && a.enabled && b.enabled && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy
            && !ignoredLayers.Contains((a.gameObject.layer, b.gameObject.layer)) && !ignoredPairs.Contains((a, b));

        // A trigger when either collider is one; both sides get the message.
        private static void Send(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }
    }

    // 3D physics: nothing in these scenes collides in 3D, so there is nothing to ignore.
    public static class Physics
    {
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { }
    }
}
