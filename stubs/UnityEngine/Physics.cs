// Stand-in for the Unity engine, not Unity: colliders, rigidbodies and contact messages, without a
// solver: bodies pass through each other, and overlapping spheres get the trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// A collider that is not a sphere reaches no distance here, so it only touches a sphere
        /// that covers its position. Unity's box, capsule and mesh colliders have real shapes.
        /// </summary>
        internal virtual float Reach => 0;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Reach
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        Vector3? _moveTo;
        // What a contact of this step takes as the body's velocity: a MovePosition's motion counts.
        internal Vector3 stepVelocity;
        Quaternion? _turnTo;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public void MovePosition(Vector3 position) => _moveTo = position;
        public void MoveRotation(Quaternion rot) => _turnTo = rot;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;

        internal void Move()
        {
            stepVelocity = _moveTo is Vector3 to ? (to - transform.position) / Time.fixedDeltaTime : velocity;
            // No gravity is added to the velocity, so a body only moves as scripts set or push it.
            // In Unity, a rigidbody with useGravity falls.
            transform.position = _moveTo ?? transform.position + velocity * Time.fixedDeltaTime;
            if (_turnTo is Quaternion r)
                transform.rotation = r;
            _moveTo = null;
            _turnTo = null;
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public ContactPoint[] contacts;
        public Vector3 impulse;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Engine.comps.OfType<Collider>().Where(c => !c.dead && c.gameObject.activeInHierarchy && (layerMask & 1 << c.gameObject.layer) != 0
                && Vector3.Distance(c.transform.position, position) <= radius + c.Reach).ToArray();

        // One fixed step: rigidbody motion, then Enter, Stay and Exit for every pair that touches or stopped touching.
        internal static void Step()
        {
            foreach (Rigidbody r in Engine.comps.OfType<Rigidbody>().Where(r => r.gameObject.activeInHierarchy).ToArray())
                r.Move();
            Collider[] all = Engine.comps.OfType<Collider>().Where(c => c.gameObject.activeInHierarchy).ToArray();
            Dictionary<Collider, Rigidbody> body = all.ToDictionary(c => c, c => c.GetComponentInParent<Rigidbody>());
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                    if ((body[all[i]] is not null || body[all[j]] is not null) && !ReferenceEquals(body[all[i]], body[all[j]])
                        && Vector3.Distance(all[i].transform.position, all[j].transform.position) < all[i].Reach + all[j].Reach)
                        now.Add((all[i], all[j]));
            foreach ((Collider a, Collider b) in now)
                Contact(a, b, body[a], body[b], touching.Contains((a, b)) ? "Stay" : "Enter");
            foreach ((Collider a, Collider b) in touching)
                if (!now.Contains((a, b)) && !a.dead && !b.dead && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Contact(a, b, body[a], body[b], "Exit");
            touching = now;
        }

        static void Contact(Collider a, Collider b, Rigidbody ra, Rigidbody rb, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                a.SendMessage("OnTrigger" + phase, b);
                b.SendMessage("OnTrigger" + phase, a);
                return;
            }
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector3 impulse = ((rb?.stepVelocity ?? Vector3.zero) - (ra?.stepVelocity ?? Vector3.zero)) * (ra ?? rb).mass;
            ContactPoint[] point = { new ContactPoint { point = pa + (pb - pa) * (a.Reach / (a.Reach + b.Reach)) } };
            a.SendMessage("OnCollision" + phase, new Collision { collider = b, contacts = point, impulse = impulse });
            b.SendMessage("OnCollision" + phase, new Collision { collider = a, contacts = point, impulse = -impulse });
        }
    }
}
