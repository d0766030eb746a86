// Stand-in for the Unity engine (UnityEngine): objects, components, behaviours and transforms.
// No renderer, physics or editor; see StandIn.cs for the scene, the frame loop and the life cycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && !this; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return StandIn.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)StandIn.Clone(original); }
        public static void Destroy(Object obj) { StandIn.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { StandIn.Destroy(obj, t); }
        public static void DestroyObject(Object obj) { StandIn.Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { StandIn.Destroy(obj, t); }
        public static T FindObjectOfType<T>() where T : Object { return StandIn.FindObjectOfType<T>(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return new List<T>(StandIn.FindObjectsOfType<T>()).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        /// <summary>
        /// A behaviour without the named method is skipped in silence, whereas Unity by default
        /// logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so turning it on or off calls nothing, whereas Unity's
        /// enabled property sends OnEnable and OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.owner = this;
            components.Add(t);
            StandIn.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                    if (!t.owner.active) return false;
                return true;
            }
        }

        /// <summary>In the scene: not destroyed and not part of a registered resource (an asset).</summary>
        internal bool inScene { get { return !destroyed && !transform.root.owner.isAsset; } }

        /// <summary>
        /// Activating only wakes behaviours not yet awoken, and deactivating calls nothing, whereas
        /// Unity also sends OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value) StandIn.AwakeHierarchy(this);
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            // Null public references get blanks and placeholder child objects here, whereas
            // Unity's AddComponent leaves such references null.
            StandIn.FillSerializedFields(c);
            if (c is MonoBehaviour mb && activeInHierarchy && inScene) StandIn.Awake(mb);
            return c;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) StandIn.Call(mb, methodName, value);
        }

        /// <summary>
        /// Only the whole name matches here, whereas Unity's Find also accepts a path through the
        /// hierarchy separated by slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in StandIn.objects)
                if (go.name == name && go.inScene && go.activeInHierarchy) return go;
            return null;
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                bool wasInScene = owner.inScene;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = pos;
                rotation = rot;
                Vector3 ps = value != null ? value.lossyScale : Vector3.one;
                localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
                if (!wasInScene && owner.inScene) StandIn.AwakeHierarchy(owner);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.World ? translation : rotation * translation;
        }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
