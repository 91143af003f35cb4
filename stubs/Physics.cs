// Stand-in for the engine's physics: plain rigid bodies, box-shaped colliders with trigger and collision messages, rays and wheels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector3 centerOfMass;
        internal Vector3 force, torque;

        public void AddForce(Vector3 f) { force += f; }
        public void AddRelativeForce(Vector3 f) { force += transform.rotation * f; }
        public void AddRelativeTorque(Vector3 t) { torque += transform.rotation * t; }
        /// <summary>
        /// The body is empty because the stub keeps no inertia tensor: torque is divided by mass
        /// alone. Unity instead recomputes the tensor from the attached colliders.
        /// </summary>
        public void ResetInertiaTensor() { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Every collider is treated as an axis-aligned box at the transform's position, scaled by
        /// localScale but ignoring rotation and any center offset. A SphereCollider is the unit
        /// box, and a CapsuleCollider is a box built from its radius and half its height, not
        /// Unity's rounded shapes.
        /// </summary>
        internal virtual Vector3 HalfSize { get { return new Vector3(0.5f, 0.5f, 0.5f); } }

        internal Vector3 Min { get { return transform.position - Scaled(); } }
        internal Vector3 Max { get { return transform.position + Scaled(); } }

        Vector3 Scaled()
        {
            Vector3 h = HalfSize, s = transform.localScale;
            return new Vector3(Math.Abs(h.x * s.x), Math.Abs(h.y * s.y), Math.Abs(h.z * s.z));
        }

        internal bool Contains(Vector3 p)
        {
            Vector3 a = Min, b = Max;
            return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
        }

        internal Rigidbody Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r) return r;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider { }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        internal override Vector3 HalfSize { get { return new Vector3(radius, height / 2, radius); } }
    }

    // Not part of overlaps or rays: it pushes its vehicle's body.
    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;
        public bool isGrounded;

        internal Vector3 Forward { get { return transform.rotation * Quaternion.Euler(0, steerAngle, 0) * Vector3.forward; } }

        /// <summary>
        /// The pose is the wheel transform's own position, with its rotation turned by the steer
        /// angle. Unlike Unity, no suspension travel moves the position and no rolling spin enters
        /// the rotation.
        /// </summary>
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation * Quaternion.Euler(0, steerAngle, 0);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Reset() { contacts.Clear(); }

        static List<Collider> Colliders()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject o in Engine.Objects)
            {
                if (!o.activeInHierarchy) continue;
                foreach (Component c in o.Components)
                {
                    if (c is Collider col && !(c is WheelCollider) && col.enabled) list.Add(col);
                }
            }
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, null);
        }

        // The nearest collider along the ray, leaving out those that hold its origin or belong to the ignored body.
        static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, Rigidbody ignore)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                if (c.Contains(origin) || (ignore != null && c.Body == ignore)) continue;
                float t = Entry(origin, d, c.Min, c.Max);
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { distance = t };
                }
            }
            return best < float.MaxValue;
        }

        static float Entry(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = 0, far = float.MaxValue;
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-8f)
                {
                    if (oo[i] < lo[i] || oo[i] > hi[i]) return -1;
                    continue;
                }
                float t1 = (lo[i] - oo[i]) / dd[i], t2 = (hi[i] - oo[i]) / dd[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject o in Engine.Objects.ToArray())
            {
                Rigidbody body = o.GetComponent<Rigidbody>();
                if (body && o.activeInHierarchy) Move(body, dt);
            }
            Overlaps();
        }

        static void Wheels(Transform t, Rigidbody body, List<WheelCollider> list)
        {
            WheelCollider w = t.GetComponent<WheelCollider>();
            if (w && w.enabled && t.gameObject.activeInHierarchy) list.Add(w);
            for (int i = 0; i < t.childCount; i++)
            {
                if (!t.GetChild(i).GetComponent<Rigidbody>()) Wheels(t.GetChild(i), body, list);
            }
        }

        static void Move(Rigidbody body, float dt)
        {
            List<WheelCollider> wheels = new List<WheelCollider>();
            Wheels(body.transform, body, wheels);
            float steer = 0;
            int grounded = 0;
            foreach (WheelCollider w in wheels)
            {
                RaycastHit hit;
                w.isGrounded = Cast(w.transform.position, Vector3.down, out hit, w.radius + w.suspensionDistance, body);
                Vector3 f = w.Forward;
                if (w.isGrounded)
                {
                    grounded++;
                    steer += w.steerAngle;
                    // Motor torque pushes along the wheel; brake torque slows, never reverses.
                    body.velocity += f * (w.motorTorque / w.radius / body.mass * dt);
                    float along = Vector3.Dot(body.velocity, f);
                    float brake = Math.Min(Math.Abs(along), w.brakeTorque / w.radius / body.mass * dt);
                    body.velocity -= f * (Math.Sign(along) * brake);
                }
                w.rpm = Vector3.Dot(body.velocity, f) / (2 * (float)Math.PI * w.radius) * 60;
            }
            if (grounded > 0)
            {
                // Grounded wheels hold the body to its heading and turn it by their steering.
                Vector3 right = body.transform.right;
                body.velocity -= right * Vector3.Dot(body.velocity, right);
                float speed = Vector3.Dot(body.velocity, body.transform.forward);
                float yaw = speed * (float)Math.Tan(steer / grounded * Mathf.Deg2Rad) / 2.5f * Mathf.Rad2Deg * dt;
                body.transform.rotation = Quaternion.AngleAxis(yaw, Vector3.up) * body.transform.rotation;
            }

            // No gravity is ever added, and overlaps never push bodies apart, so bodies pass
            // through each other. Unity's Rigidbody falls under gravity by default and is held out
            // of other colliders.
            body.velocity += body.force / body.mass * dt;
            body.velocity *= Math.Max(0, 1 - body.drag * dt);
            body.angularVelocity += body.torque / body.mass * dt;
            body.angularVelocity *= Math.Max(0, 1 - body.angularDrag * dt);
            body.force = Vector3.zero;
            body.torque = Vector3.zero;
            body.transform.position += body.velocity * dt;
            float angle = body.angularVelocity.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 0) body.transform.rotation = Quaternion.AngleAxis(angle, body.angularVelocity) * body.transform.rotation;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 a0 = a.Min, a1 = a.Max, b0 = b.Min, b1 = b.Max;
            return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
        }

        static void Overlaps()
        {
            List<Collider> all = Colliders();
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.Body, rb = b.Body;
                    if (ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    // Two colliders with no body still report a trigger overlap here when one of
                    // them is a trigger. Unity sends trigger messages only when at least one
                    // collider of the pair has a Rigidbody.
                    if (!trigger && ra == null && rb == null) continue;
                    if (Overlap(a, b)) now[(a, b)] = trigger;
                }
            }
            foreach (KeyValuePair<(Collider, Collider), bool> pair in now)
            {
                string phase = contacts.ContainsKey(pair.Key) ? "Stay" : "Enter";
                Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, phase);
            }
            foreach (KeyValuePair<(Collider, Collider), bool> pair in contacts)
            {
                Collider a = pair.Key.Item1, b = pair.Key.Item2;
                // Like the engine, a collider switched off or removed sends no exit.
                if (!now.ContainsKey(pair.Key) && all.Contains(a) && all.Contains(b)) Notify(a, b, pair.Value, "Exit");
            }
            contacts = now;
        }

        static void Notify(Collider a, Collider b, bool trigger, string phase)
        {
            SendTo(a, b, trigger, phase);
            SendTo(b, a, trigger, phase);
        }

        static void SendTo(Collider self, Collider other, bool trigger, string phase)
        {
            object arg = trigger ? (object)other : new Collision { gameObject = other.gameObject };
            string name = (trigger ? "OnTrigger" : "OnCollision") + phase;
            Engine.Send(self.gameObject, name, arg);
            Rigidbody body = self.Body;
            if (body != null && body.gameObject != self.gameObject) Engine.Send(body.gameObject, name, arg);
        }
    }
}
