// A plain stand-in for the Unity engine, not Unity: a flat ground at y = 0, character controllers
// that stop on it and touch colliders within their radius, layers, and an animator that keeps its
// parameters.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>Sent by the host part with SendMessage("OnCollisionEnter", ...).</summary>
    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        public GameObject gameObject { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;

        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        /// <summary>Moves, stops on the ground and sends OnControllerColliderHit for each collider touched.</summary>
        public void Move(Vector3 motion)
        {
            var start = transform.position;
            var end = start + motion;
            if (end.y < 0)
            {
                end.y = 0;
            }
            transform.position = end;
            isGrounded = end.y <= 0;
            velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
            foreach (var other in Engine.objects.ToArray())
            {
                if (other != gameObject && other.GetComponent<Collider>() != null && Vector3.Distance(other.transform.position, end) <= radius)
                {
                    gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { gameObject = other });
                }
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>Only the ground plane y = 0 is there to hit.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            var along = -ray.origin.y / ray.direction.y;
            if (!(along >= 0 && along <= distance))
            {
                return false;
            }
            hitInfo.point = ray.origin + ray.direction * along;
            return true;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>Each new name gets the next user layer from 8, and keeps it.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!layers.TryGetValue(layerName, out layer))
            {
                layer = layers[layerName] = 8 + layers.Count;
            }
            return layer;
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name)
        {
            return name == state;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float value; return floats.TryGetValue(name, out value) ? value : 0; }
        public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }

        /// <summary>A bool set true makes the state of that name current.</summary>
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value)
            {
                state = name;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { state = state };
        }
    }
}
