// Stand-in for Unity's UnityEngine.Object, GameObject, Component and Behaviour (no Unity engine here):
// objects live in the loaded scene's root list (or the DontDestroyOnLoad list); a destroyed object equals null;
// Instantiate copies a hierarchy and the fields Unity would serialize, pointing references inside it at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] readonly int id = ++nextId;
        string ownName = "";

        public virtual string name { get { return ownName; } set { ownName = value; } }
        public int GetInstanceID() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object b ? this == b : o == null && destroyed; }
        public override int GetHashCode() { return id; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }

        public static void Destroy(Object obj) { if (obj != null) Engine.toDestroy.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            if (go == null) return;
            go = go.transform.root.gameObject;
            if (Engine.sceneRoots.Remove(go)) Engine.ddolRoots.Add(go);
            Engine.Changed();
        }

        public static Object FindObjectOfType(Type type) { return Engine.AllActive(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.AllActive(typeof(T)).Cast<T>().ToArray(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false); }

        static Object Clone(Object original, Transform parent, bool worldStays)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            // Unity can also instantiate other Objects such as ScriptableObjects and materials;
            // this stub accepts only a GameObject or a Component and throws for anything else.
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null or not a GameObject or Component.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = Cloner.CopyTree(src, map);
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, worldStays);
            Engine.ObjectAdded(copy);
            return map[original];
        }
    }

    // Unity-style copying of serialized state (used by Instantiate).
    static class Cloner
    {
        static readonly Assembly engineAsm = typeof(Object).Assembly;

        internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var all = new List<GameObject>();
            GameObject copy = CopyShell(src, null, map, all);
            foreach (GameObject g in all)
                for (int i = 0; i < g.comps.Count; i++)
                    CopyFields(g.comps[i], map[g.comps[i]], map);
            return copy;
        }

        static GameObject CopyShell(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> all)
        {
            var g = new GameObject(src.name, parent);
            g.activeSelfField = src.activeSelfField; g.tag = src.tag; g.layer = src.layer;
            map[src] = g; all.Add(src);
            if (src.transform is RectTransform && !(g.transform is RectTransform)) g.ReplaceTransform(new RectTransform());
            map[src.transform] = g.transform;
            for (int i = 1; i < src.comps.Count; i++)
            {
                var c = (Component)Activator.CreateInstance(src.comps[i].GetType(), true);
                c.gameObject = g; g.comps.Add(c); map[src.comps[i]] = c;
            }
            foreach (Transform ch in src.transform.children) CopyShell(ch.gameObject, g.transform, map, all);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool builtIn = t.Assembly == engineAsm;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!builtIn && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serializable(f.FieldType))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, builtIn));
                }
        }

        static bool Serializable(Type t)
        {
            // Any struct counts as serializable here and is copied as a whole, whereas Unity
            // copies a custom struct's fields only when the struct is marked [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool builtIn)
        {
            if (v == null) return null;
            if (v is Object o) return map != null && map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Events.UnityEventBase e) return e.CloneEvent(map);
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, builtIn), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) l.Add(CopyValue(x, map, builtIn));
                return l;
            }
            if (!builtIn && Serializable(t))
            {
                object c = Activator.CreateInstance(t, true);
                CopyFields(v, c, map);
                return c;
            }
            return v;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> comps = new List<Component>();
        [NonSerialized] internal bool activeSelfField = true, asset;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, (Transform)null) { }
        public GameObject(string name, params Type[] components) : this(name, (Transform)null)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, Transform parent)
        {
            this.name = name;
            asset = Engine.makingAsset;
            var tr = new Transform { gameObject = this };
            comps.Add(tr);
            if (parent != null) { tr.parentField = parent; parent.children.Add(tr); }
            else if (!asset) Engine.sceneRoots.Add(this);
            Engine.Changed();
        }

        public Transform transform { get { return (Transform)comps[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value) return;
            bool was = activeInHierarchy;
            activeSelfField = value;
            if (was && !activeInHierarchy) Engine.Deactivated(this);
            else if (!was && activeInHierarchy) Engine.Activated(this);
        }

        internal void ReplaceTransform(Transform tr)
        {
            Transform old = transform;
            tr.gameObject = this;
            tr.parentField = old.parentField; tr.children = old.children;
            tr.localPosition = old.localPosition; tr.localRotation = old.localRotation; tr.localScale = old.localScale;
            if (old.parentField != null) old.parentField.children[old.parentField.children.IndexOf(old)] = tr;
            foreach (Transform c in tr.children) c.parentField = tr;
            comps[0] = tr;
            old.destroyed = true;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            if (type == typeof(RectTransform))
            {
                if (!(transform is RectTransform)) ReplaceTransform(new RectTransform());
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            comps.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public Component GetComponent(Type type) { return comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return comps.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return transform.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return transform.GetComponentsInChildren<T>(includeInactive); }

        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            bool rooted = path.StartsWith("/");
            if (rooted) parts = parts.Skip(1).ToArray();
            foreach (GameObject g in Engine.AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectField;
        [NonSerialized] internal long order = Engine.nextOrder++;

        public GameObject gameObject { get { return gameObjectField; } internal set { gameObjectField = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<GameObject>();
            transform.Collect(list);
            return list.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && gameObject.activeInHierarchy; } }
    }
}
