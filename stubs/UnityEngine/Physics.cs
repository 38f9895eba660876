// Stand-in for Unity's physics: gravity and impulses on non-kinematic Rigidbodies, raycasts
// against BoxCollider boxes, and OnTriggerEnter when a trigger box starts to overlap another box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse = 1
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>
        /// An impulse on a body of mass 1.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            angularVelocity = angularVelocity + torque;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal void WorldBounds(out Vector3 min, out Vector3 max)
        {
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = transform.TransformPoint(center + Vector3.Scale(size * 0.5f,
                    new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1)));
                min = new Vector3(Math.Min(min.x, corner.x), Math.Min(min.y, corner.y), Math.Min(min.z, corner.z));
                max = new Vector3(Math.Max(max.x, corner.x), Math.Max(max.y, corner.y), Math.Max(max.z, corner.z));
            }
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        private static readonly Vector3 GRAVITY = new Vector3(0, -9.81f, 0);

        private static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Trigger boxes are not hit, so a ray only finds solid ground.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            hitInfo.distance = float.MaxValue;
            direction = direction.normalized;
            foreach (Component c in Engine.SceneComponents(true))
            {
                // Unity's raycasts hit trigger colliders by default, since
                // Physics.queriesHitTriggers starts true; this stub skips triggers and tests
                // BoxColliders only.
                if (c is BoxCollider box && !box.isTrigger && box.gameObject.activeInHierarchy
                    && Intersect(box, origin, direction, maxDistance, out float distance) && distance < hitInfo.distance)
                {
                    hitInfo.collider = box;
                    hitInfo.distance = distance;
                }
            }
            return hitInfo.collider != null;
        }

        private static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : (axis == 1 ? v.y : v.z);
        }

        /// <summary>
        /// Slab test in the box's own space, so rotated and scaled boxes are handled.
        /// </summary>
        private static bool Intersect(BoxCollider box, Vector3 origin, Vector3 direction, float maxDistance, out float distance)
        {
            Transform t = box.transform;
            Vector3 scale = t.lossyScale;
            Vector3 o = t.InverseTransformPoint(origin);
            Vector3 d = Quaternion.Inverse(t.rotation) * direction;
            d = new Vector3(d.x / scale.x, d.y / scale.y, d.z / scale.z);
            float near = 0f;
            float far = maxDistance;
            distance = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                float min = Axis(box.center, axis) - Axis(box.size, axis) * 0.5f;
                float max = Axis(box.center, axis) + Axis(box.size, axis) * 0.5f;
                float start = Axis(o, axis);
                float step = Axis(d, axis);
                if (Math.Abs(step) < 1e-8f)
                {
                    if (start < min || start > max)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (min - start) / step;
                float t2 = (max - start) / step;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                {
                    return false;
                }
            }
            // An origin inside the box gives a hit at distance 0 here, while Unity reports no hit
            // on a collider the ray starts inside.
            distance = near;
            return true;
        }

        internal static void Simulate(float deltaTime)
        {
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (Component c in Engine.SceneComponents(true))
            {
                if (!c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (c is Rigidbody body && !body.isKinematic)
                {
                    body.velocity = body.velocity + GRAVITY * deltaTime;
                    // Bodies move with no collision response, so they pass through solid
                    // colliders, unlike in Unity.
                    body.transform.position = body.transform.position + body.velocity * deltaTime;
                    body.transform.rotation = Quaternion.Euler(body.angularVelocity * (deltaTime * 57.29578f)) * body.transform.rotation;
                }
                else if (c is BoxCollider box)
                {
                    boxes.Add(box);
                }
            }
            HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i];
                    BoxCollider b = boxes[j];
                    if ((a.isTrigger || b.isTrigger) && (a.attachedRigidbody != null || b.attachedRigidbody != null) && Overlap(a, b))
                    {
                        contacts.Add((a, b));
                        if (!s_contacts.Contains((a, b)))
                        {
                            SendTrigger(a, b);
                            SendTrigger(b, a);
                        }
                    }
                }
            }
            s_contacts = contacts;
        }

        private static bool Overlap(BoxCollider a, BoxCollider b)
        {
            a.WorldBounds(out Vector3 aMin, out Vector3 aMax);
            b.WorldBounds(out Vector3 bMin, out Vector3 bMax);
            // Compares world axis-aligned bounds, so rotated boxes can overlap here where Unity's
            // oriented test would not.
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y
                && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        private static void SendTrigger(Collider self, Collider other)
        {
            foreach (Component c in self.gameObject.m_components.ToArray())
            {
                // Unity sends trigger messages to disabled MonoBehaviours too; this stub skips
                // those.
                if (c is MonoBehaviour mb && mb.enabled && !mb.m_destroyed && !mb.m_dying)
                {
                    Engine.SendMessage(c, "OnTriggerEnter", other);
                }
            }
        }
    }
}
