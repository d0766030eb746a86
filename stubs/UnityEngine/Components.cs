// Stand-in for the Unity engine (UnityEngine): the built-in components and assets. They hold the
// values set on them and draw or play nothing; the Animator sends its clips' events.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time;
        public float startWidth;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The world box: center and size scaled by the object's scale, at its position, rotation ignored.</summary>
        internal void WorldBox(out Vector3 worldCenter, out Vector3 halfExtents)
        {
            Vector3 scale = transform.lossyScale;
            worldCenter = transform.position + Vector3.Scale(center, scale);
            Vector3 s = Vector3.Scale(size, scale) * 0.5f;
            halfExtents = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
        }
    }

    /// <summary>
    /// Plays the clip of its controller's state and sends the clip's events, each once, with
    /// SendMessage on its GameObject as the clip's time passes them; no blending, layers or loops.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        AnimationClip clip;
        float clipTime;
        int nextEvent;

        /// <summary>
        /// A new value that leads to a state starts its clip; any other value, or the same one set
        /// again, lets the playing clip run on.
        /// </summary>
        public void SetInteger(string name, int value)
        {
            bool changed = !(parameters.TryGetValue(name, out object old) && old is int o && o == value);
            parameters[name] = value;
            if (changed && runtimeAnimatorController != null
                && runtimeAnimatorController.transitions.TryGetValue((name, value), out string state))
                Play(state);
        }

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
        public void Play(string stateName) { Play(stateName, 0, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (runtimeAnimatorController == null) return;
            runtimeAnimatorController.states.TryGetValue(stateName, out clip);
            clipTime = clip == null ? 0f : normalizedTime * clip.length;
            nextEvent = 0;
            while (clip != null && nextEvent < clip.events.Length && clip.events[nextEvent].time < clipTime) nextEvent++;
        }

        /// <summary>Stand-in only: the frame's step of the playing clip.</summary>
        internal void Advance(float dt)
        {
            AnimationClip playing = clip;
            if (playing == null) return;
            clipTime += dt * speed;
            while (clip == playing && nextEvent < playing.events.Length && playing.events[nextEvent].time <= clipTime)
                SendMessage(playing.events[nextEvent++].functionName, null);
            if (clip == playing && clipTime >= playing.length) clip = null;
        }
    }

    /// <summary>
    /// An animator's controller. Its states (each a clip, by name) and its transitions (which value
    /// of an integer parameter leads to which state) are stand-in content that a prefab's builder sets.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        public readonly Dictionary<string, AnimationClip> states = new Dictionary<string, AnimationClip>();
        public readonly Dictionary<(string, int), string> transitions = new Dictionary<(string, int), string>();
    }

    /// <summary>A clip: its length in seconds and its events, in time order.</summary>
    public class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public class Animation : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The camera tagged MainCamera: here the one on the object named so, else the first one.</summary>
        public static Camera main
        {
            get
            {
                GameObject named = GameObject.Find("MainCamera");
                Camera c = named != null ? named.GetComponent<Camera>() : null;
                return c != null && c.enabled ? c : StandIn.FindObjectOfType<Camera>();
            }
        }

        /// <summary>Orthographic: screen pixels to world units around the camera; z is the distance in front.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = 2f * orthographicSize, w = h * aspect;
            Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * w, (p.y / Screen.height - 0.5f) * h, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class Material : Object { }
}
