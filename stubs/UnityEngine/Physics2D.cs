// Stand-in for Unity: plain 2D physics: bodies move by their velocity (no gravity, no collision response), line casts against box colliders.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeRotation = 4
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool freezeRotation;
        public RigidbodyConstraints2D constraints;

        public float rotation
        {
            // Signed, -180 to 180, as a body's angle in Unity is not folded into 0..360.
            get { float angle = transform.rotation.eulerAngles.z; return angle > 180f ? angle - 360f : angle; }
            set { transform.rotation = Quaternion.AngleAxis(value, Vector3.forward); }
        }

        // Force mode, mass 1.
        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * Time.deltaTime;
        }

        // Inertia 1; angularVelocity is in degrees per second.
        public void AddTorque(float torque)
        {
            angularVelocity += torque * Time.deltaTime * Mathf.Rad2Deg;
        }

        internal void Simulate(float deltaTime)
        {
            if (isKinematic)
            {
                return;
            }
            transform.position = transform.position + (Vector3)(velocity * deltaTime);
            if (!freezeRotation && constraints != RigidbodyConstraints2D.FreezeRotation)
            {
                rotation = rotation + angularVelocity * deltaTime;
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public struct JointMotor2D
    {
        public float motorSpeed;
    }

    public class HingeJoint2D : Behaviour
    {
        public JointMotor2D motor;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName)
        {
            // Only Default and Ground have layers here, with Ground fixed at 8, and any other name
            // gives -1. Unity reads the project's layer settings instead.
            return layerName == "Default" ? 0 : layerName == "Ground" ? 8 : -1;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Linecast(origin, origin + direction.normalized * distance, layerMask);
        }

        // Hits the first enabled BoxCollider2D of an active object on a layer of the mask that the line crosses.
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            // Only BoxCollider2D counts, and the first match in scene order is returned. Unity
            // also tests other collider shapes and returns the nearest hit.
            BoxCollider2D hit = Host.objects
                .Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<BoxCollider2D>())
                .FirstOrDefault(box => box.enabled && Crosses(box, start, end));
            return new RaycastHit2D { collider = hit };
        }

        private static bool Crosses(BoxCollider2D box, Vector2 start, Vector2 end)
        {
            Vector2 centre = box.transform.position;
            Vector3 scale = box.transform.localScale;
            float[] low = { centre.x - box.size.x * Math.Abs(scale.x) / 2f, centre.y - box.size.y * Math.Abs(scale.y) / 2f };
            float[] high = { centre.x + box.size.x * Math.Abs(scale.x) / 2f, centre.y + box.size.y * Math.Abs(scale.y) / 2f };
            float[] from = { start.x, start.y };
            float[] delta = { end.x - start.x, end.y - start.y };
            float enter = 0f;
            float leave = 1f;
            for (int axis = 0; axis < 2; axis++)
            {
                if (delta[axis] == 0f)
                {
                    if (from[axis] < low[axis] || from[axis] > high[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (low[axis] - from[axis]) / delta[axis];
                float t2 = (high[axis] - from[axis]) / delta[axis];
                enter = Math.Max(enter, Math.Min(t1, t2));
                leave = Math.Min(leave, Math.Max(t1, t2));
            }
            return enter <= leave;
        }
    }
}
