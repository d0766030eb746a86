// Stand-in for the Unity engine (UnityEngine): the scene, the life cycle of behaviours, the frame
// loop, triggers, cloning and destruction. StandIn.Frame and StandIn.Reset are stand-in only: the
// host and the tests call them where Unity's player loop would run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly HashSet<(BoxCollider, BoxCollider)> overlaps = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly List<Type> filling = new List<Type>();
        const BindingFlags cALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Stand-in only: how many exceptions the life cycle has printed since the last Reset.</summary>
        public static int exceptionCount;

        /// <summary>Stand-in only: empties the scene and the resources and puts the clock, input and platform back.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) Kill(go);
            objects.Clear();
            pendingDestroys.Clear();
            overlaps.Clear();
            exceptionCount = 0;
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            Application.Reset();
            Social.Active = null;
            Random.InitState(0);
        }

        /// <summary>Stand-in only: runs one frame of dt seconds.</summary>
        public static void Frame(float dt)
        {
            Time.BeginFrame(dt);
            List<MonoBehaviour> toStart;
            while ((toStart = Live(b => !b.started)).Count > 0)
                foreach (MonoBehaviour b in toStart)
                    if (!b.started && IsLive(b)) { b.started = true; Call(b, "Start", null); }
            foreach (MonoBehaviour b in Live(b => b.started)) if (IsLive(b)) Call(b, "Update", null);
            foreach (Animator a in FindObjectsOfType<Animator>()) if (a.enabled) a.Advance(Time.deltaTime);
            foreach (MonoBehaviour b in Live(b => b.started)) if (IsLive(b)) Call(b, "LateUpdate", null);
            // Triggers are checked once per frame, after LateUpdate, whereas Unity runs them in
            // its physics step, before Update.
            Triggers();
            for (int i = pendingDestroys.Count - 1; i >= 0; i--)
                if (pendingDestroys[i].Value <= Time.time)
                {
                    Object o = pendingDestroys[i].Key;
                    pendingDestroys.RemoveAt(i);
                    Kill(o);
                }
            objects.RemoveAll(go => go.destroyed);
            Time.EndFrame();
        }

        static bool IsLive(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.awoken && b.owner.inScene && b.owner.activeInHierarchy;
        }

        static List<MonoBehaviour> Live(Func<MonoBehaviour, bool> which)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour b && IsLive(b) && which(b)) list.Add(b);
            return list;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> found = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string method, int argCount)
        {
            if (!found.TryGetValue((type, method, argCount), out MethodInfo m))
                found[(type, method, argCount)] = m = Search(type, method, argCount);
            return m;
        }

        static MethodInfo Search(Type type, string method, int argCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(cALL | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length == argCount) return m;
            return null;
        }

        /// <summary>Calls the named method, public or not, printing what it throws as Unity's console does.</summary>
        internal static void Call(MonoBehaviour b, string method, object arg)
        {
            MethodInfo m = Find(b.GetType(), method, 1) ?? Find(b.GetType(), method, 0);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
            catch (TargetInvocationException e) { Print(e.InnerException); }
        }

        static void Print(Exception e)
        {
            exceptionCount++;
            string trace = string.Join("\n", Array.FindAll((e.StackTrace ?? "").Split('\n'),
                l => !l.Contains(" System.Reflection.") && !l.Contains(" InvokeStub_")));
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + trace.TrimEnd());
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake", null);
        }

        internal static void AwakeHierarchy(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Awake(b);
            foreach (Transform child in go.transform.children.ToArray()) AwakeHierarchy(child.owner);
        }

        internal static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in FindObjectsOfType<T>()) return found;
            return null;
        }

        internal static IEnumerable<T> FindObjectsOfType<T>() where T : Object
        {
            foreach (GameObject go in objects.ToArray())
                if (go.inScene && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T t && !c.destroyed) yield return t;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// Killing calls neither OnDisable nor OnDestroy, whereas Unity calls OnDestroy on each
        /// destroyed behaviour whose object was once active.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) Kill(child.owner);
                foreach (Component c in go.components) c.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                go.destroyed = true;
            }
            else if (obj is Transform t) Kill(t.owner);
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
            else if (obj != null) obj.destroyed = true;
        }

        // ---------------------------------------------------------------- cloning

        internal static Object Clone(Object original)
        {
            if (original is Component comp) return ((GameObject)Clone(comp.gameObject)).components[comp.gameObject.components.IndexOf(comp)];
            // An Object other than a GameObject or component comes back as the same instance,
            // whereas Unity's Instantiate makes a copy of it.
            if (!(original is GameObject source)) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                {
                    foreach (FieldInfo f in SerializedFields(from.GetType(), false))
                        f.SetValue(pair.Value, DeepCopy(f.GetValue(from), f.FieldType, map));
                    if (from is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            // A registered resource holds what its author set, as a saved prefab does: no placeholders.
            if (!source.transform.root.owner.isAsset)
                foreach (Object o in map.Values)
                    if (o is Component c && !(c is Transform)) FillSerializedFields(c);
            AwakeHierarchy(copy);
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.active = source.active;
            map[source] = copy;
            Transform st = source.transform, ct = copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localRotation = st.localRotation;
            ct.localScale = st.localScale;
            if (parent != null) { ct.parentTransform = parent; parent.children.Add(ct); }
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.owner = copy;
                    copy.components.Add(n);
                    map[c] = n;
                }
            foreach (Transform child in st.children) CopyHierarchy(child.owner, ct, map);
            return copy;
        }

        static object DeepCopy(object value, Type declared, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(DeepCopy(src.GetValue(i), t.GetElementType(), map), i);
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) dst.Add(DeepCopy(item, t.GetGenericArguments()[0], map));
                return dst;
            }
            if (t.IsClass && t != typeof(string) && t.IsSerializable)
            {
                object dst = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t, false)) f.SetValue(dst, DeepCopy(f.GetValue(value), f.FieldType, map));
                return dst;
            }
            return value;
        }

        // ---------------------------------------------------------------- unset serialized references

        static IEnumerable<FieldInfo> SerializedFields(Type type, bool forFill)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(cALL | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    // Non-public fields are never copied or filled here, whereas Unity also
                    // serializes private fields marked SerializeField.
                    if (!f.IsPublic) continue;
                    if (forFill && f.GetCustomAttribute<HideInInspector>() != null) continue;
                    yield return f;
                }
        }

        /// <summary>
        /// Gives null serialized fields what Unity's loader gives a component with no saved data, and
        /// a blank placeholder child for a reference to a GameObject, Transform or concrete component,
        /// except inside a registered resource, whose author sets the references it holds.
        /// </summary>
        internal static void FillSerializedFields(Component target) { FillSerializedFields(target, target); }

        static void FillSerializedFields(object target, Component host)
        {
            filling.Add(target.GetType());
            try
            {
                foreach (FieldInfo f in SerializedFields(target.GetType(), true))
                {
                    if (f.GetValue(target) != null && (!(f.GetValue(target) is Object o) || o)) continue;
                    object value = Blank(f.FieldType, f.Name, host);
                    if (value != null) f.SetValue(target, value);
                }
            }
            finally { filling.RemoveAt(filling.Count - 1); }
        }

        static object Blank(Type type, string name, Component host)
        {
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (filling.Contains(type)) return null;
            // A null reference gets a new placeholder child object here, whereas Unity's loader
            // leaves an unset reference null; inside a registered asset this stub leaves it null
            // too.
            if (type == typeof(GameObject) || type == typeof(Transform) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract))
            {
                if (host.transform.root.owner.isAsset) return null;
                GameObject child = new GameObject(name);
                child.transform.parentTransform = host.transform;
                host.transform.children.Add(child.transform);
                if (type == typeof(GameObject)) return child;
                if (type == typeof(Transform)) return child.transform;
                filling.Add(type);
                try { return child.AddComponent(type); }
                finally { filling.RemoveAt(filling.Count - 1); }
            }
            if (type.IsClass && type != typeof(string) && type.IsSerializable && !typeof(Object).IsAssignableFrom(type)
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object instance = Activator.CreateInstance(type);
                FillSerializedFields(instance, host);
                return instance;
            }
            return null;
        }

        // ---------------------------------------------------------------- triggers

        static void Triggers()
        {
            // Any two enabled boxes on different objects count here, and faces that only touch
            // count as overlapping; no Rigidbody or trigger flag is checked, and only
            // OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit as in Unity.
            List<BoxCollider> boxes = new List<BoxCollider>();
            foreach (GameObject go in objects)
                if (go.inScene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is BoxCollider b && b.enabled && !b.destroyed) boxes.Add(b);
            Vector3[] centers = new Vector3[boxes.Count], halves = new Vector3[boxes.Count];
            for (int i = 0; i < boxes.Count; i++) boxes[i].WorldBox(out centers[i], out halves[i]);
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            List<(BoxCollider, BoxCollider)> entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (Overlap(centers[i], halves[i], centers[j], halves[j]) && boxes[i].owner != boxes[j].owner)
                    {
                        now.Add((boxes[i], boxes[j]));
                        if (!overlaps.Contains((boxes[i], boxes[j]))) entered.Add((boxes[i], boxes[j]));
                    }
            overlaps.Clear();
            overlaps.UnionWith(now);
            foreach ((BoxCollider a, BoxCollider b) in entered)
            {
                SendTrigger(a, b);
                SendTrigger(b, a);
            }
        }

        static void SendTrigger(BoxCollider self, BoxCollider other)
        {
            if (self.destroyed || other.destroyed) return;
            foreach (Component c in self.owner.components.ToArray())
                if (c is MonoBehaviour b && IsLive(b)) Call(b, "OnTriggerEnter", other);
        }

        static bool Overlap(Vector3 ac, Vector3 ah, Vector3 bc, Vector3 bh)
        {
            return Math.Abs(ac.x - bc.x) <= ah.x + bh.x && Math.Abs(ac.y - bc.y) <= ah.y + bh.y
                && Math.Abs(ac.z - bc.z) <= ah.z + bh.z;
        }
    }
}
