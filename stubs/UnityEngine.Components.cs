// Stand-in for Unity's engine (UnityEngine): the built-in components that the game reaches, as
// plain state with no rendering, physics or sound. Cameras map points one to one; the animator
// remembers triggers, bools, floats and speed, and fires no animation events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled, active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var o in Object.FindObjectsOfType(typeof(Camera)))
                    if (o is Camera c && c.isEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>
        /// Both mappings return the point unchanged in this stub, unlike Unity, which projects
        /// through the camera's view and screen.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
        public Vector3 center;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Material
    {
        public Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color GetColor(string name) { return colors.TryGetValue(name, out var c) ? c : new Color(0f, 0f, 0f, 0f); }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystemRenderer : Renderer
    {
        public float lengthScale = 2f;
    }

    public class ParticleSystem : Component
    {
        private Vector3 _box = new Vector3(1f, 1f, 1f);

        public ShapeModule shape { get { return new ShapeModule(this); } }

        public struct ShapeModule
        {
            private readonly ParticleSystem _system;
            internal ShapeModule(ParticleSystem system) { _system = system; }
            public Vector3 box { get { return _system._box; } set { _system._box = value; } }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop in this stub, unlike Unity, where it turns false when
        /// the clip finishes.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct AnimatorStateInfo
    {
        private readonly string _name;
        internal AnimatorStateInfo(string name) { _name = name; }
        public bool IsName(string name) { return _name == name; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        /// <summary>The state the controller is in; no clips run here, so a test sets it where one would.</summary>
        public string state = "Idle";
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        /// <summary>
        /// The layer argument is ignored in this stub, unlike Unity, which reports each layer's own
        /// state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(state); }
    }
}
