// Stand-in of the Unity engine's components: renderers and their assets, Camera, Animator,
// AudioSource and Canvas, headless: no picture and no sound, but their state is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { mainTextureOffset = source.mainTextureOffset; color = source.color; }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1);
    }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object
    {
        /// <summary>A blank clip lasts no time; a scene may give one a length.</summary>
        public float length { get; set; }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        /// <summary>As in Unity, reading material gives this renderer its own copy.</summary>
        public Material material
        {
            get { if (mat == null) mat = new Material(); return mat; }
            set { mat = value; }
        }
        public Material sharedMaterial { get { return mat; } set { mat = value; } }
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite { get; set; } }
    public class LineRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh { get; set; } }

    /// <summary>A perspective camera over the fixed screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public int cullingMask { get; set; } = -1;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindObjects(typeof(Camera)))
                    if (((Camera)o).CompareTag("MainCamera") && ((Camera)o).enabled) return (Camera)o;
                return null;
            }
        }

        float Half { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (Mathf.Abs(l.z) < 1e-6f) l.z = 1e-6f;
            float x = l.x / (l.z * Half * Aspect), y = l.y / (l.z * Half);
            return new Vector3((x + 1) * 0.5f * Screen.width, (y + 1) * 0.5f * Screen.height, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float x = s.x / Screen.width * 2 - 1, y = s.y / Screen.height * 2 - 1;
            Vector3 l = new Vector3(x * s.z * Half * Aspect, y * s.z * Half, s.z);
            return transform.position + transform.rotation * l;
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 through = ScreenToWorldPoint(new Vector3(s.x, s.y, 1));
            return new Ray(transform.position, through - transform.position);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>
    /// An animator controller, as the asset would hold it: transitions from any state, each
    /// playing its state when a parameter is set to its value.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<Tuple<string, object, string>> transitions = new List<Tuple<string, object, string>>();
        public RuntimeAnimatorController AnyState(string parameter, object value, string state)
        {
            transitions.Add(Tuple.Create(parameter, value, state));
            return this;
        }
    }

    /// <summary>
    /// Keeps the state played and its parameters; the normalized time grows by speed per second.
    /// With a controller, a parameter set to a transition's value plays that transition's state.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized] string state = "";
        [NonSerialized] float normalizedTime;
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed { get; set; } = 1;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        void Set(string name, object value)
        {
            parameters[name] = value;
            if (runtimeAnimatorController == null) return;
            foreach (var t in runtimeAnimatorController.transitions)
                if (t.Item1 == name && t.Item2.Equals(value) && state != t.Item3) Play(t.Item3, -1, 0);
        }

        public void Play(string stateName) { Play(stateName, -1, 0); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            this.normalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime;
        }
        /// <summary>A state named by its hash.</summary>
        public void Play(int stateNameHash) { Play("#" + stateNameHash, -1, 0); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            return new AnimatorStateInfo { state = state, normalizedTime = normalizedTime };
        }
        public void SetBool(string name, bool value) { Set(name, value); }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
        public void SetInteger(string name, int value) { Set(name, value); }
        public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
        internal override void Tick() { normalizedTime += Time.deltaTime * speed; }
    }

    /// <summary>Plays silently: the time runs on the engine's frames to the clip's end.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] float position;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get { return playing; } }
        public float time { get { return position; } set { position = value; } }

        public void Play() { playing = true; position = 0; }
        public void Stop() { playing = false; position = 0; }
        public void Pause() { playing = false; }
        internal override void OnEngineEnable() { if (playOnAwake && clip != null) Play(); }
        internal override void Tick()
        {
            if (!playing) return;
            position += Time.deltaTime;
            float length = clip != null ? clip.length : 0;
            if (position < length) return;
            if (loop && length > 0) position %= length;
            else if (!loop) Stop();
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
    }
}
