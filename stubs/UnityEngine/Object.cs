// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// a plain replacement for the Unity engine, which cannot run here. No rendering, physics or audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Only the name is returned, unlike Unity, which appends the object's type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object Instantiate(Object original)
        {
            if (original is TextAsset asset) return new TextAsset(asset.text) { name = asset.name };
            // Only a TextAsset, GameObject or Component can be cloned: any other Object, such as a
            // Sprite or Texture2D, fails this cast with an InvalidCastException, unlike Unity,
            // which clones the asset.
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            GameObject clone = Cloner.Clone(source);
            if (original is Component comp) return clone.components[Array.IndexOf(source.components.ToArray(), comp)];
            return clone;
        }

        public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.pendingDestroys.Add(obj); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return !destroyed && active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); } }

        internal void SetActiveSilently(bool value) { active = value; }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            // Deactivating sends nothing, unlike Unity, which calls OnDisable on the behaviours
            // that leave the active hierarchy; only the switch from inactive to active in the
            // hierarchy sends Awake and OnEnable.
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI") EnsureRectTransform();
            if (type == typeof(RectTransform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour mb) Engine.Wake(mb);
            return c;
        }

        void EnsureRectTransform()
        {
            if (transform is RectTransform) return;
            var old = transform;
            var rect = new RectTransform { gameObject = this, localPosition = old.localPosition, localScale = old.localScale };
            rect.children = old.children;
            foreach (var child in rect.children) child.parentTransform = rect;
            rect.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
            components[0] = rect;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled) return;
                m_Enabled = value;
                // Setting enabled to false sends nothing, unlike Unity, which calls OnDisable.
                if (value && this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy) Engine.Send(mb, "OnEnable");
            }
        }
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.PendingInvoke { target = this, method = methodName, due = Time.time + time });
        }
    }

    /// <summary>What Instantiate does: clones a hierarchy, then copies the serializable fields.</summary>
    static class Cloner
    {
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Build(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            if (clone.activeInHierarchy) Engine.Activate(clone);
            return clone;
        }

        static GameObject Build(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name + "(Clone)");
            go.SetActiveSilently(source.activeSelf);
            map[source] = go;
            foreach (var c in source.components)
            {
                Component copy;
                if (c is Transform t)
                {
                    if (t is RectTransform rt) { go.AddComponent<RectTransform>(); go.GetComponent<RectTransform>().sizeDelta = rt.sizeDelta; }
                    copy = go.transform;
                    go.transform.localPosition = t.localPosition;
                    go.transform.localScale = t.localScale;
                }
                else
                {
                    copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = go;
                    go.components.Add(copy);
                }
                map[c] = copy;
            }
            foreach (var child in source.transform.children.ToArray())
            {
                var childClone = Build(child.gameObject, map);
                childClone.transform.SetParent(go.transform, false);
                childClone.name = child.gameObject.name;
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    object value = Convert(f.GetValue(from), f.FieldType, map, out bool copied);
                    if (copied) f.SetValue(to, value);
                }
        }

        static object Convert(object value, Type type, Dictionary<Object, Object> map, out bool copied)
        {
            copied = true;
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Convert(array.GetValue(i), null, map, out _), i);
                return result;
            }
            var vt = value.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)value) list.Add(Convert(item, null, map, out _));
                return list;
            }
            if (vt.IsValueType || value is string) return value;
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(vt))
            {
                var copy = Activator.CreateInstance(vt, true);
                CopyFields(value, copy, map);
                return copy;
            }
            copied = false;
            return null;
        }
    }
}
