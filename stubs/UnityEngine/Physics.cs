// Stand-in for the Unity engine's physics (the engine is not rebuilt): rigidbodies move by their
// velocity each physics step; box colliders whose overlap begins or ends send OnTriggerEnter/Exit
// (where one is a trigger) or OnCollisionEnter/Exit to both objects. There is no ground, gravity
// or contact response, so Raycast hits nothing and AddForce moves nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionZ = 8, FreezeRotationY = 32 }

    public class PhysicMaterial : Object { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public RigidbodyConstraints constraints;
        public bool freezeRotation;
        public void AddForce(Vector3 force) { }
    }

    public class Collider : Component
    {
        static int count;
        internal readonly int id = ++count;
        public bool isTrigger;
        public PhysicMaterial material;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>The world box that holds the collider's eight corners.</summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }
    }

    public class WheelCollider : Collider
    {
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            // Gives the collider's own transform pose. Unity's GetWorldPose gives the wheel's pose
            // after suspension travel, steering and spin.
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        internal static void Step(float dt)
        {
            var live = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (Rigidbody body in live.OfType<Rigidbody>())
            {
                Vector3 v = body.velocity;
                if ((body.constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
                if ((body.constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
                body.transform.position += v * dt;
            }
            var boxes = live.OfType<BoxCollider>().OrderBy(c => c.id).Select(c => (box: c, body: c.attachedRigidbody, bounds: c.Bounds())).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if ((boxes[i].body != null || boxes[j].body != null) && boxes[i].body != boxes[j].body && Overlap(boxes[i].bounds, boxes[j].bounds))
                        now.Add((boxes[i].box, boxes[j].box));
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList()) Send(pair, "Enter");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                if (pair.Item1 != null && pair.Item2 != null && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Send(pair, "Exit");
            contacts = now;
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        static void Send((Collider a, Collider b) pair, string phase)
        {
            if (pair.a.isTrigger || pair.b.isTrigger)
            {
                pair.a.gameObject.SendMessage("OnTrigger" + phase, pair.b);
                pair.b.gameObject.SendMessage("OnTrigger" + phase, pair.a);
            }
            else
            {
                pair.a.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = pair.b });
                pair.b.gameObject.SendMessage("OnCollision" + phase, new Collision { collider = pair.a });
            }
        }
    }
}
