// Stand-in for Unity's physics (Unity can't be had here), just what the game's scripts use: axis-aligned
// BoxCollider boxes, CharacterController.Move landing on top of solid colliders (isGrounded,
// OnControllerColliderHit), OnTriggerEnter once per new overlap on both sides, OnCollisionEnter/Stay between
// overlapping solid colliders, and a Rigidbody that falls under gravity when not kinematic.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal virtual Vector3 Size => Vector3.one;
        internal virtual Vector3 Center => Vector3.zero;
        /// <summary>The collider's world box, corners min and max.</summary>
        internal (Vector3 min, Vector3 max) Box
        {
            get
            {
                // The box ignores rotation and stays axis-aligned, unlike Unity's BoxCollider,
                // which turns with its transform.
                Vector3 c = transform.TransformPoint(Center), s = Vector3.Scale(Size, transform.lossyScale) / 2;
                var extents = new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z));
                return (c - extents, c + extents);
            }
        }
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        internal static bool Across(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax) =>
            aMin.x <= bMax.x && bMin.x <= aMax.x && aMin.z <= bMax.z && bMin.z <= aMax.z;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Size => size;
        internal override Vector3 Center => center;
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2;
        public Vector3 center;
        [System.NonSerialized] bool grounded;
        public bool isGrounded => grounded;
        /// <summary>
        /// Sized as a box in this stub, where Unity's CharacterController is a capsule.
        /// </summary>
        internal override Vector3 Size => new Vector3(radius * 2, height, radius * 2);
        internal override Vector3 Center => center;

        /// <summary>Moves; a downward move stops on top of the first solid collider in its way.</summary>
        public void Move(Vector3 motion)
        {
            // Only downward motion is stopped here; sideways and upward moves pass through
            // colliders, unlike Unity's Move, which blocks and slides in every direction.
            Collider hit = Physics.Land(this, ref motion);
            grounded = hit != null;
            transform.position += motion;
            if (hit == null) return;
            var info = new ControllerColliderHit { collider = hit };
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Send(b, "OnControllerColliderHit", info);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public float mass = 1, drag;
        public Vector3 velocity;
        public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    internal static class Physics
    {
        static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(), contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset() { triggers.Clear(); contacts.Clear(); }

        static IEnumerable<Collider> Solid(Collider self) =>
            Engine.Find(typeof(Collider)).Cast<Collider>()
                .Where(c => c.Live && !c.isTrigger && !(c is CharacterController) && c.gameObject != self.gameObject);

        /// <summary>The highest solid top the collider's bottom passes on its way down by motion.y, if any;
        /// motion then stops on it.</summary>
        internal static Collider Land(Collider self, ref Vector3 motion)
        {
            if (motion.y >= 0) return null;
            var (min, max) = self.Box;
            Vector3 side = new Vector3(motion.x, 0, motion.z);
            Collider best = null;
            float top = float.MinValue;
            foreach (Collider c in Solid(self))
            {
                var (cMin, cMax) = c.Box;
                if (cMax.y <= min.y + 0.01f && cMax.y >= min.y + motion.y && cMax.y > top && Collider.Across(min + side, max + side, cMin, cMax))
                {
                    best = c;
                    top = cMax.y;
                }
            }
            if (best != null) motion.y = top - min.y;
            return best;
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody body in Engine.Find(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => !r.isKinematic))
            {
                if (body.useGravity) body.velocity += new Vector3(0, -9.81f, 0) * dt;
                body.velocity *= System.Math.Max(0, 1 - body.drag * dt);
                Vector3 motion = body.velocity * dt;
                Collider own = body.GetComponents<Collider>().FirstOrDefault(c => c.Live && !c.isTrigger);
                if (own != null && Land(own, ref motion) != null) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                body.transform.position += motion;
            }

            var live = Engine.Find(typeof(Collider)).Cast<Collider>().Where(c => c.Live)
                .Select(c => { var (min, max) = c.Box; return (c, min, max); }).OrderBy(e => e.min.y).ToList();
            var nowTriggers = new HashSet<(Collider, Collider)>();
            var nowContacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count && live[j].min.y <= live[i].max.y; j++)
                {
                    var (a, b) = live[i].c.serial < live[j].c.serial ? (live[i].c, live[j].c) : (live[j].c, live[i].c);
                    if (a.gameObject == b.gameObject || !Collider.Across(live[i].min, live[i].max, live[j].min, live[j].max)) continue;
                    // Any overlapping pair counts here with no Rigidbody needed, whereas Unity
                    // sends trigger and collision messages only when one of the pair has a
                    // Rigidbody (or, for triggers, a CharacterController).
                    if (a.isTrigger || b.isTrigger) nowTriggers.Add((a, b));
                    else if (!(a is CharacterController) && !(b is CharacterController)) nowContacts.Add((a, b));
                }
            foreach (var (a, b) in nowTriggers.Where(p => !triggers.Contains(p)).ToList())
            {
                Tell(a, "OnTriggerEnter", b);
                Tell(b, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in nowContacts.ToList())
            {
                string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                Tell(a, message, new Collision { collider = b });
                Tell(b, message, new Collision { collider = a });
            }
            triggers = nowTriggers;
            contacts = nowContacts;
        }

        static void Tell(Collider c, string message, object argument)
        {
            foreach (MonoBehaviour b in c.GetComponents<MonoBehaviour>()) Engine.Send(b, message, argument);
        }
    }
}
