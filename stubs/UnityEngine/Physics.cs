// Stand-in for the engine: plain physics. Colliders are unrotated, unscaled boxes in world space;
// bodies fall and stop at the faces of solid boxes; touching boxes send trigger and collision
// messages; layer names come from the project's Layers.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Vector3 boxCenter => Vector3.zero;
        internal virtual Vector3 boxSize => Vector3.one;
        internal Vector3 min => transform.position + boxCenter - boxSize / 2;
        internal Vector3 max => transform.position + boxCenter + boxSize / 2;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
                return null;
            }
        }

        internal bool live => this && enabled && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 boxCenter => center;
        internal override Vector3 boxSize => size;
    }

    // A 1 x 2 x 1 box around its object.
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        internal override Vector3 boxSize => new Vector3(1, 2, 1);

        /// <summary>
        /// Returns nothing here, while Unity's Move returns CollisionFlags telling which sides were
        /// touched; here only isGrounded and the hit messages report contact.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (!live) return;
            var hits = new List<Collider>();
            transform.position += Physics.Sweep(this, motion, hits, out bool grounded);
            isGrounded = grounded;
            foreach (Collider c in hits)
                foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                    Host.Call(b, "OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject, collider = c });
        }
    }

    /// <summary>
    /// Bodies here only move in a straight line: there is no angular velocity, turning or sleeping,
    /// which Unity's Rigidbody has.
    /// </summary>
    public class Rigidbody : Component
    {
        internal Vector3 force;
        bool kinematic;
        public Vector3 velocity { get; set; }
        // A body made kinematic has no velocity of its own.
        public bool isKinematic { get => kinematic; set { kinematic = value; if (value) velocity = Vector3.zero; } }
        public bool useGravity { get; set; } = true;
        public float drag { get; set; }
        public float mass { get; set; } = 1f;

        // Applied as a continuous force over the next physics step.
        public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;
    }

    /// <summary>
    /// Holds only the other object; Unity's Collision also gives the other collider, the contact
    /// points and the relative velocity.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>
    /// Unity's version also gives the hit point, normal and move direction; only the object and
    /// collider are set here.
    /// </summary>
    public class ControllerColliderHit
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody => collider.attachedRigidbody;
        public Transform transform => rigidbody ? rigidbody.transform : collider.transform;
    }

    public static class LayerMask
    {
        static Dictionary<string, int> layers;

        public static int GetMask(params string[] layerNames)
        {
            layers ??= File.ReadAllLines(System.IO.Path.Combine(AppContext.BaseDirectory, "Layers.txt"))
                .Select(l => l.Trim().Split(' ', 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[1], p => int.Parse(p[0]));
            return layerNames.Where(layers.ContainsKey).Aggregate(0, (mask, n) => mask | 1 << layers[n]);
        }
    }

    public static class Physics
    {
        const float eps = 1e-4f;
        const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), DefaultRaycastLayers);

        // The nearest box on the given layers along the ray; a box holding the start is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 min = c.min, max = c.max;
                if (Inside(origin, min, max)) continue;
                float enter = 0, exit = float.MaxValue;
                int axis = -1;
                for (int i = 0; i < 3 && enter <= exit; i++)
                {
                    if (Math.Abs(d[i]) < 1e-9f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) enter = float.MaxValue;
                        continue;
                    }
                    float t0 = (min[i] - origin[i]) / d[i], t1 = (max[i] - origin[i]) / d[i];
                    if (t0 > t1) (t0, t1) = (t1, t0);
                    if (t0 >= enter) { enter = t0; axis = i; }
                    exit = Math.Min(exit, t1);
                }
                if (axis < 0 || enter > exit || enter > maxDistance || enter >= best) continue;
                best = enter;
                var normal = Vector3.zero;
                normal[axis] = d[axis] > 0 ? -1 : 1;
                hitInfo = new RaycastHit { point = origin + d * enter, normal = normal, distance = enter, collider = c };
            }
            return best < float.MaxValue;
        }

        static bool Inside(Vector3 p, Vector3 min, Vector3 max) =>
            p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;

        static bool Overlap(Vector3 aMin, Vector3 aMax, Collider b, float margin) =>
            aMin.x < b.max.x + margin && aMax.x > b.min.x - margin && aMin.y < b.max.y + margin &&
            aMax.y > b.min.y - margin && aMin.z < b.max.z + margin && aMax.z > b.min.z - margin;

        static Collider[] Colliders() => Host.components.OfType<Collider>().Where(c => c.live).ToArray();

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent) if (t == b) return true;
            for (Transform t = b; t != null; t = t.parent) if (t == a) return true;
            return false;
        }

        // How far the box can go along motion, axis by axis, stopping at the faces of solid boxes
        // that it does not already overlap.
        internal static Vector3 Sweep(Collider self, Vector3 motion, List<Collider> hits, out bool grounded)
        {
            grounded = false;
            Vector3 min = self.min, max = self.max, moved = Vector3.zero;
            Collider[] solids = Colliders().Where(c => !c.isTrigger && !Related(c.transform, self.transform)).ToArray();
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float step = motion[axis];
                if (step == 0) continue;
                Vector3 shift = Vector3.zero;
                shift[axis] = step;
                Collider blocker = null;
                foreach (Collider s in solids.Where(s => Overlap(min + shift, max + shift, s, -eps) && !Overlap(min, max, s, -eps)))
                {
                    float room = step > 0 ? Math.Max(0, s.min[axis] - max[axis]) : Math.Min(0, s.max[axis] - min[axis]);
                    if (Math.Abs(room) < Math.Abs(shift[axis])) shift[axis] = room;
                    blocker = s;
                }
                if (blocker != null)
                {
                    if (!hits.Contains(blocker)) hits.Add(blocker);
                    if (step < 0 && axis == 1) grounded = true;
                }
                min += shift;
                max += shift;
                moved += shift;
            }
            return moved;
        }

        // Gravity, drag and force on bodies that are not kinematic, their moves, and nav agents.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Host.components.OfType<Rigidbody>().ToArray().Where(b => b && b.gameObject.activeInHierarchy))
            {
                Vector3 force = body.force;
                body.force = Vector3.zero;
                if (body.isKinematic) continue;
                Vector3 v = body.velocity + force / body.mass * dt;
                if (body.useGravity) v += gravity * dt;
                v *= Math.Max(0, 1 - body.drag * dt);
                Collider box = body.GetComponents<Collider>().FirstOrDefault(c => c.live && !c.isTrigger);
                var hits = new List<Collider>();
                Vector3 moved = box == null ? v * dt : Sweep(box, v * dt, hits, out _);
                for (int i = 0; i < 3; i++) if (Math.Abs(moved[i] - v[i] * dt) > 1e-6f) v[i] = 0;
                body.velocity = v;
                body.transform.position += moved;
            }
            foreach (NavMeshAgent agent in Host.components.OfType<NavMeshAgent>().ToArray().Where(a => a && a.enabled && a.hasPath && a.gameObject.activeInHierarchy))
                agent.transform.position = Vector3.MoveTowards(agent.transform.position, agent.destination, agent.speed * dt);
        }

        // Boxes that overlap or touch, where one side has a body or a character controller.
        internal static void SendContacts()
        {
            Collider[] all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    bool moving = a.attachedRigidbody || b.attachedRigidbody || a is CharacterController || b is CharacterController;
                    if (moving && !Related(a.transform, b.transform) && Overlap(a.min, a.max, b, eps)) now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                bool first = !contacts.Contains((a, b));
                if (a.isTrigger || b.isTrigger) Message(a, b, first ? "OnTriggerEnter" : "OnTriggerStay", x => x);
                else if (first) Message(a, b, "OnCollisionEnter", x => new Collision { gameObject = x.gameObject });
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live && (p.Item1.isTrigger || p.Item2.isTrigger)))
                Message(a, b, "OnTriggerExit", x => x);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Message(Collider a, Collider b, string message, Func<Collider, object> about)
        {
            // Only scripts on the two colliders' own objects are told; Unity also sends these
            // messages to the object of an attached rigidbody on a parent.
            foreach (MonoBehaviour s in a.GetComponents<MonoBehaviour>()) Host.Call(s, message, about(b));
            foreach (MonoBehaviour s in b.GetComponents<MonoBehaviour>()) Host.Call(s, message, about(a));
        }
    }
}
