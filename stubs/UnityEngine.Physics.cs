// Stand-in for the Unity engine's physics and camera: box colliders with trigger messages and ray tests, rigidbodies, an orthographic camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        internal HashSet<Collider> _touching = new HashSet<Collider>();

        internal virtual void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 min, max;
            Bounds(out min, out max);
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                        return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                    return false;
            }
            // A ray that starts inside the box hits it at distance 0 here, whereas Unity's
            // Collider.Raycast does not detect a collider containing the ray's origin.
            hitInfo.distance = near;
            hitInfo.point = ray.origin + ray.direction * near;
            hitInfo.collider = this;
            return true;
        }

        internal void Untouch()
        {
            foreach (Collider other in _touching)
                other._touching.Remove(this);
            _touching.Clear();
        }

        internal override void OnCloned()
        {
            _touching = new HashSet<Collider>();
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.localScale;
            Vector3 c = transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z);
            // The box is axis-aligned and scaled by localScale only, ignoring rotation and parent
            // scale, unlike Unity's box collider, which turns and scales with its whole hierarchy.
            Vector3 half = new Vector3(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2, Math.Abs(size.z * s.z) / 2);
            min = c - half;
            max = c + half;
        }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126,
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>Sends OnTriggerEnter to both objects of each pair of enabled colliders that began to overlap.</summary>
        internal static void Step()
        {
            List<Collider> live = new List<Collider>();
            foreach (Component c in Engine.Components())
            {
                Collider col = c as Collider;
                if (col != null && col.enabled && col.gameObject.activeInHierarchy)
                    live.Add(col);
            }
            foreach (Collider a in live)
            {
                foreach (Collider b in new List<Collider>(a._touching))
                {
                    if (!live.Contains(b) || !Overlap(a, b))
                    {
                        a._touching.Remove(b);
                        b._touching.Remove(a);
                    }
                }
            }
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || a._touching.Contains(b) || !Overlap(a, b))
                        continue;
                    if (!a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
                        continue;
                    a._touching.Add(b);
                    b._touching.Add(a);
                    // Any overlapping pair gets the message, with no trigger flag or rigidbody
                    // needed as in Unity, and no OnTriggerStay or OnTriggerExit is ever sent.
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }
    }

    /// <summary>An orthographic camera looking along +z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.Components())
                {
                    // The camera's own enabled flag is not checked, though Unity returns only an
                    // enabled camera.
                    if (c is Camera && c.tag == "MainCamera" && c.gameObject.activeInHierarchy)
                        return (Camera)c;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(
                p.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                p.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize,
                p.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
        }
    }
}
