// Stand-in for the Unity engine: objects, components, the transform hierarchy and the copy made by Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Emulates Unity's object model: the equality operators treat destroyed objects as null, and
    /// GameObjects hold a component list and a Transform tree. Instantiate clones a tree in two
    /// passes: it builds the objects and a source-to-copy map, then copies serialized fields with
    /// references remapped through that map, and only then hands the new objects to Host.Enter.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj, float t = 0f) => Host.Destroy(obj, t);
        /// <summary>
        /// Unity ignores this call for non-root objects and logs a warning; this stub instead marks
        /// the whole root hierarchy.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }
        /// <summary>
        /// No active-state check here, so inactive objects can be returned; Unity's
        /// FindObjectOfType skips them.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => Host.SceneObjects().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static T Instantiate<T>(T original) where T : Object => Copy(original, null, null, null, true);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, position, rotation, null, true);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => Copy(original, null, null, parent, worldPositionStays);

        static T Copy<T>(T original, Vector3? position, Quaternion? rotation, Transform parent, bool worldPositionStays) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            var made = new List<GameObject>();
            Vector3 worldPos = source.transform.position;
            Quaternion worldRot = source.transform.rotation;
            GameObject copy = CloneTree(source, map, made);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent, false);
            }
            if (parent == null || worldPositionStays)
            {
                copy.transform.position = position ?? worldPos;
                copy.transform.rotation = rotation ?? worldRot;
            }
            Host.Enter(made);
            return original is GameObject ? copy as T : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<GameObject> made)
        {
            var g = new GameObject(source.name, true);
            map[source] = g;
            made.Add(g);
            g.tag = source.tag;
            g.active = source.active;
            foreach (Component c in source.components)
            {
                Component n = c is Transform ? g.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is RectTransform && !(g.transform is RectTransform))
                {
                    g.UseRectTransform();
                    n = g.transform;
                }
                if (!(c is Transform))
                {
                    n.gameObject = g;
                    g.components.Add(n);
                }
                map[c] = n;
            }
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Transform child in source.transform.children.ToList())
            {
                CloneTree(child.gameObject, map, made).transform.SetParent(g.transform, false);
            }
            return g;
        }

        /// <summary>
        /// Custom classes and structs marked [Serializable] are rejected here, though Unity
        /// serializes them, so such fields are neither copied by Instantiate nor given defaults by
        /// AddComponent.
        /// </summary>
        static bool SerializableType(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && SerializableType(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && !t.GetGenericArguments()[0].IsGenericType && SerializableType(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsValueType && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        internal static bool Serialized(FieldInfo f) => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && SerializableType(f.FieldType);

        internal static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f)) yield return f;
                }
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            if (from is Transform) return;
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object n) ? n : o;
            if (value is Array a)
            {
                Array copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        internal bool dontDestroy;
        public Transform transform;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] types) : this(name, false)
        {
            foreach (Type t in types) AddComponent(t);
        }

        internal GameObject(string name, bool copying)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            asset = Host.makingAssets > 0;
            Host.all.Add(this);
        }

        internal void UseRectTransform()
        {
            var rect = new RectTransform { gameObject = this };
            rect.CopyFrom(transform);
            components[components.IndexOf(transform)] = rect;
            transform = rect;
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Host.Enter(Descendants().ToList());
            else Host.StopCoroutinesUnder(this);
        }

        internal IEnumerable<GameObject> Descendants()
        {
            yield return this;
            foreach (Transform c in transform.children.ToList())
            {
                foreach (GameObject g in c.gameObject.Descendants()) yield return g;
            }
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => components.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in Descendants())
            {
                if (!g.activeInHierarchy) continue;
                T c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        /// <summary>
        /// Inactive ancestors are searched too; Unity's default GetComponentInParent returns
        /// components on active objects only.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type t in r.types)
                {
                    if (GetComponent(t) == null) AddComponent(t);
                }
            }
            if (type == typeof(RectTransform))
            {
                if (!(transform is RectTransform)) UseRectTransform();
                return transform;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            foreach (FieldInfo f in Fields(type))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            components.Add(c);
            Host.Enter(new List<GameObject> { this });
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                Host.Call(b, methodName, value);
            }
        }

        /// <summary>
        /// Names are matched whole, so a slash-separated path finds nothing, unlike Unity's
        /// GameObject.Find.
        /// </summary>
        public static GameObject Find(string name) => Host.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls no OnEnable or OnDisable, which Unity does.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
        public void StopAllCoroutines() => Host.StopCoroutines(this);
        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void CopyFrom(Transform t)
        {
            parentTransform = t.parentTransform;
            children = t.children;
            localPosition = t.localPosition;
            localRotation = t.localRotation;
            localScale = t.localScale;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(t)] = this;
            foreach (Transform c in children) c.parentTransform = this;
        }

        /// <summary>
        /// Private here, while Unity exposes lossyScale publicly; this multiplies scales per axis
        /// and ignores rotation.
        /// </summary>
        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale;
                Vector3 d = Inverse(parent.rotation) * (value - parent.position);
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Inverse(parent.rotation) * value; }
        }

        static Quaternion Inverse(Quaternion q) => Quaternion.From(System.Numerics.Quaternion.Inverse(q.Sys));

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (newParent != null)
            {
                foreach (GameObject g in gameObject.Descendants()) g.asset = newParent.gameObject.asset;
            }
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Only direct children are matched, by exact name; Unity's Transform.Find also accepts
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n && !c.gameObject.destroyed);

        public void Translate(Vector3 translation, Space relativeTo = Space.Self)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Equals localPosition here, ignoring the anchors and pivot that Unity's anchoredPosition
        /// is measured from.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
