// Stand-in for the Unity 4 engine's physics (UnityEngine.Physics, colliders, Rigidbody): queries against the
// world-space axis-aligned bounds of active, enabled colliders; rigidbodies move by velocity, gravity and forces
// each fixed step; overlapping bounds send OnTriggerEnter/OnCollisionEnter once per new contact.
// No physical response (bodies pass through each other), no joints, no rotation from torque.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// Layer names: Unity's built-in ones; any other name gets the next free user layer (8, 9, ...) when first
    /// asked, so the host's scenes and the game's code agree on its number.
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
        int bits;
        public static implicit operator int(LayerMask mask) { return mask.bits; }
        public static implicit operator LayerMask(int value) { return new LayerMask { bits = value }; }
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names.IndexOf(layerName);
            if (i >= 0) return i;
            while (names.Count < 8) names.Add("");
            if (names.Count >= 32) return -1;
            names.Add(layerName);
            return names.Count - 1;
        }
    }

    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
        public Vector3 direction { get { return dir; } }
        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        /// Bounds are boxes: no triangle or barycentric position is known.
        public int triangleIndex;
        public Vector3 barycentricCoordinate;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    /// A collider's world bounds: the transformed corners of its local box, as an axis-aligned box.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }
        internal void WorldBox(out Vector3 min, out Vector3 max)
        {
            LocalBox(out Vector3 c, out Vector3 s);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(c + Vector3.Scale(s * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = Vector3.one * (radius * 2); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        /// The axis of the height: 0 x, 1 y, 2 z.
        public int direction = 1;
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            float d = radius * 2, h = Math.Max(height, d);
            s = new Vector3(direction == 0 ? h : d, direction == 1 ? h : d, direction == 2 ? h : d);
        }
    }

    /// Its bounds are its mesh's vertex bounds (a unit box without a mesh).
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            if (sharedMesh == null || sharedMesh.vertices.Length == 0) { base.LocalBox(out c, out s); return; }
            Vector3 min = sharedMesh.vertices[0], max = min;
            foreach (Vector3 v in sharedMesh.vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            c = (min + max) * 0.5f;
            s = max - min;
        }
    }

    /// Bounds as a capsule collider (radius 0.5, height 2 along y); it is only looked up, never moved by Move.
    public class CharacterController : CapsuleCollider { }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    /// Each fixed step: velocity += (gravity + forces / mass) * dt, less drag; position += velocity * dt.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        public bool freezeRotation;
        public RigidbodyConstraints constraints;
        Vector3 force;

        public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
        public void AddForce(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f / mass; break;
                case ForceMode.Acceleration: force += f; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }
        /// The push moves the body; the turn it would give is not simulated.
        public void AddForceAtPosition(Vector3 f, Vector3 position) { AddForce(f); }
        /// Away from the point (lowered by upwardsModifier), weaker with distance, none beyond the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 d = transform.position - explosionPosition;
            float distance = d.magnitude;
            if (explosionRadius > 0 && distance > explosionRadius) return;
            float scale = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
            AddForce((d + Vector3.up * upwardsModifier).normalized * (explosionForce * scale));
        }
        /// Rotation is not simulated.
        public void AddTorque(float x, float y, float z) { }
        public void AddRelativeTorque(float x, float y, float z) { }

        internal void Step(float dt)
        {
            Vector3 a = force;
            force = Vector3.zero;
            if (isKinematic) return;
            if (useGravity) a += Physics.gravity;
            velocity += a * dt;
            velocity *= Math.Max(0f, 1f - drag * dt);
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0;
            transform.position += velocity * dt;
        }
    }

    /// Keeps the body it is joined to; joints are not simulated.
    public class FixedJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public static class Physics
    {
        /// Every layer but "Ignore Raycast", as Unity's queries without a mask.
        const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            gravity = new Vector3(0, -9.81f, 0);
            ignored.Clear();
            contacts.Clear();
        }

        static IEnumerable<Collider> Active(int layerMask)
        {
            return Engine.Objects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled);
        }

        /// The entry distance of a ray into a box, with the face normal; false when it misses or starts inside.
        static bool Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, out Vector3 normal)
        {
            t = float.NegativeInfinity;
            float tExit = float.PositiveInfinity;
            normal = Vector3.zero;
            for (int axis = 0; axis < 3; axis++)
            {
                float oa = Get(o, axis), da = Get(d, axis), lo = Get(min, axis), hi = Get(max, axis);
                if (Math.Abs(da) < 1e-9f)
                {
                    if (oa < lo || oa > hi) return false;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                float near = Math.Min(t1, t2), far = Math.Max(t1, t2);
                if (near > t)
                {
                    t = near;
                    normal = Vector3.zero;
                    Set(ref normal, axis, da > 0 ? -1 : 1);
                }
                tExit = Math.Min(tExit, far);
            }
            return t >= 0 && t <= tExit;
        }
        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
        static void Set(ref Vector3 v, int axis, float value) { if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value; }

        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Active(layerMask).ToList())
            {
                c.WorldBox(out Vector3 min, out Vector3 max);
                if (Enter(ray.origin, ray.direction, min, max, out float t, out Vector3 n) && t <= distance)
                    hits.Add(new RaycastHit { collider = c, distance = t, point = ray.GetPoint(t), normal = n });
            }
            return hits.ToArray();
        }

        /// The nearest hit.
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            RaycastHit[] hits = RaycastAll(new Ray(origin, direction), distance, DefaultRaycastLayers);
            hit = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            return RaycastAll(new Ray(start, end - start), Vector3.Distance(start, end), DefaultRaycastLayers).Length > 0;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Active(layerMask).Where(c =>
            {
                c.WorldBox(out Vector3 min, out Vector3 max);
                Vector3 p = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                return (p - position).magnitude <= radius;
            }).ToArray();
        }

        public static void IgnoreCollision(Collider a, Collider b) { ignored.Add((a, b)); ignored.Add((b, a)); }

        /// One fixed step: moves the rigidbodies, then sends the enter message for each new overlap of two
        /// colliders of which at least one belongs to a rigidbody (as Unity needs), both objects receiving it.
        internal static void Step(float dt)
        {
            foreach (Rigidbody r in Engine.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody>()).ToList())
                if (!r.destroyed) r.Step(dt);
            List<Collider> all = Active(~0).ToList();
            var boxes = all.Select(c => { c.WorldBox(out Vector3 min, out Vector3 max); return (c, min, max); }).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, amin, amax) = boxes[i];
                    var (b, bmin, bmax) = boxes[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb) || a.gameObject == b.gameObject || ignored.Contains((a, b))) continue;
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                    if (contacts.Contains((a, b)) || contacts.Contains((b, a))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        Tell(a, "OnTriggerEnter", b);
                        Tell(b, "OnTriggerEnter", a);
                    }
                    else
                    {
                        Tell(a, "OnCollisionEnter", new Collision { collider = b });
                        Tell(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            contacts.Clear();
            foreach (var pair in now) contacts.Add(pair);
        }

        /// To the collider's object and, when the collider belongs to a rigidbody on another object, to that one.
        static void Tell(Collider c, string message, object arg)
        {
            if (c.destroyed) return;
            Rigidbody r = c.attachedRigidbody;
            Engine.Send(c.gameObject, message, arg);
            if (r != null && r.gameObject != c.gameObject && !r.destroyed) Engine.Send(r.gameObject, message, arg);
        }
    }
}
