// Stand-in for the Unity engine (UnityEngine): the built-in components and assets. They hold the
// values set on them and draw, play or animate nothing.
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

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void Play(string stateName) { }
        public void Play(string stateName, int layer, float normalizedTime) { }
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
