// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour, coroutines, Invoke and Instantiate. A plain stand-in, not a
// rebuild: it keeps the state the project's code reads back and calls its messages the way Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // Marks stand-in fields that Instantiate must not copy (engine-side state of the original).
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class NotClonedAttribute : Attribute { }

    public class Object
    {
        [NotCloned] internal bool destroyed;
        [NotCloned] internal float destroyAt = -1f;
        [NotCloned] private string objectName;

        // a component's name is its object's name
        public string name
        {
            get { return this is Component c && c.go != null ? c.go.name : objectName; }
            set { if (this is Component c && c.go != null) c.go.name = value; else objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : (other == null && destroyed); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives the bare name, whereas Unity's ToString appends the type in parentheses, as in
        /// "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            obj.destroyAt = Time.time + t;
            Host.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity keeps only root objects this way and just warns for a child, whereas this stub
            // walks up to the child's root and marks that whole hierarchy to be kept.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Cloner.Instantiate(original, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return Cloner.Instantiate(original, parent, null); }
        /// <summary>
        /// The rotation argument is ignored: the clone keeps its copied rotation field, where Unity
        /// would set the clone's rotation to the value passed.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Cloner.Instantiate(original, null, position); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Cloner.Instantiate(original, parent, position); }
    }

    public sealed class GameObject : Object
    {
        [NotCloned] internal readonly List<Component> components = new List<Component>();
        [NotCloned] internal bool keepOnLoad;
        [NotCloned] internal bool holder;
        private bool active = true;
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag that is not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("GameObject") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, so GetComponent<RectTransform>() finds one
            // on any GameObject; in Unity a new GameObject has a plain Transform and that call
            // gives null.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            Host.roots.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed || holder) return false;
                Transform p = transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }
        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.InitSerializedFields(c, 0);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) Host.behaviours.Add(b);
            Host.Refresh(this, false);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>() { T[] all = GetComponentsInChildren<T>(); return all.Length > 0 ? all[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        private static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components) if (!c.destroyed && c is T t) list.Add(t);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list, includeInactive);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string t) { return tag == t; }

        public static GameObject FindWithTag(string t)
        {
            // A tag that is not defined just yields null in this stub, unlike Unity, where
            // FindWithTag throws for an undefined tag.
            foreach (GameObject go in Host.AllObjects()) if (go.tag == t && go.activeInHierarchy) return go;
            return null;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Host.Send(mb, methodName);
        }
    }

    public class Component : Object
    {
        [NotCloned] internal GameObject go;
        public GameObject gameObject { get { return go; } internal set { go = value; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.tag == t; }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        [NotCloned] internal Transform parentRef;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentRef; } set { SetParent(value, true); } }
        public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public int GetSiblingIndex() { return parentRef == null ? Host.roots.IndexOf(go) : parentRef.children.IndexOf(this); }
        public void SetSiblingIndex(int index)
        {
            // For a root object this does nothing, while Unity reorders the object among the
            // scene's root objects.
            if (parentRef == null) return;
            parentRef.children.Remove(this);
            parentRef.children.Insert(Mathf.Clamp(index, 0, parentRef.children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain, ignoring parent
            // rotation and scale, which Unity applies: a parent at (1,0,0) with scale 2 and a
            // child at local (1,0,0) gives (2,0,0) here and (3,0,0) in Unity.
            get { return parentRef == null ? localPosition : parentRef.position + localPosition; }
            set { localPosition = parentRef == null ? value : value - parentRef.position; }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentRef != null) parentRef.children.Remove(this);
            else Host.roots.Remove(go);
            parentRef = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Host.roots.Add(go);
            if (worldPositionStays) position = world;
            Host.Refresh(go);
        }
    }

    public class Behaviour : Component
    {
        [NotCloned] internal bool awoken, started, enableSent;
        private bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set { if (isEnabled == value) return; isEnabled = value; Host.Refresh(go, false); }
        }
        public bool isActiveAndEnabled { get { return isEnabled && !destroyed && go != null && go.activeInHierarchy; } }
        internal virtual void FrameTick(float dt) { }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + go.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }

        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1f }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
        public void CancelInvoke() { Host.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done, endOfFrame;
        internal float resumeAt;
        internal Func<bool> waitFor;

        internal void Advance()
        {
            if (done) return;
            endOfFrame = false; waitFor = null; resumeAt = 0f;
            if (!routine.MoveNext()) { done = true; return; }
            object current = routine.Current;
            switch (current)
            {
                case WaitForSeconds w: resumeAt = Time.time + w.seconds; break;
                case WaitForEndOfFrame _: endOfFrame = true; break;
                case Coroutine c: waitFor = () => c.done; break;
                case AsyncOperation op: waitFor = () => op.isDone; break;
                case IEnumerator nested: Coroutine inner = owner.StartCoroutine(nested); waitFor = () => inner == null || inner.done; break;
            }
        }

        internal bool Ready(bool atEndOfFrame)
        {
            if (done || endOfFrame != atEndOfFrame) return false;
            if (waitFor != null) return waitFor();
            return Time.time >= resumeAt - 1e-4f;
        }
    }

    // Instantiate: clones a hierarchy with its components. References inside the original hierarchy
    // point at the clones; arrays, lists and serializable classes are copied; UnityEvents start empty.
    internal static class Cloner
    {
        private static readonly Assembly StandIn = typeof(Object).Assembly;

        internal static T Instantiate<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Host.suspend++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                else Host.roots.Add(clone);
                if (position.HasValue) clone.transform.position = position.Value;
            }
            finally { Host.suspend--; }
            Host.Refresh(clone);
            if (original is GameObject) return clone as T;
            return map[original] as T;
        }

        // As the engine's serializer does: serialized fields left null get an empty value.
        internal static void InitSerializedFields(object target, int depth)
        {
            if (depth > 7) return;
            for (Type t = target.GetType(); t != null && t.Assembly != StandIn && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(target) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (typeof(Events.UnityEventBase).IsAssignableFrom(ft) || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(target, Activator.CreateInstance(ft));
                    else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        InitSerializedFields(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
            }
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) dst.SetActive(false);
            Host.roots.Remove(dst);
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = dst;
                dst.components.Add(copy);
                if (copy is Behaviour b) Host.behaviours.Add(b);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentRef = dst.transform;
            }
            return dst;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool standIn = t.Assembly == StandIn;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NotClonedAttribute)) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (!standIn && !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map, standIn));
                }
            }
        }

        private static object Remap(object value, Dictionary<object, object> map, bool standIn)
        {
            switch (value)
            {
                case null: return null;
                case string _: return value;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                // Every UnityEvent in the clone is a fresh, empty instance, whereas Unity's
                // Instantiate copies the event's persistent listeners set in the inspector along
                // with the other serialized data.
                case Events.UnityEventBase e: return Activator.CreateInstance(e.GetType(), true);
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map, standIn), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) copy.Add(Remap(item, map, standIn));
                    return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
            {
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return standIn ? value : null;
        }
    }
}
