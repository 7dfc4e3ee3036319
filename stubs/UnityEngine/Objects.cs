// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform, RectTransform):
// a hierarchy with active state, components looked up by type, Instantiate and DontDestroyOnLoad.
// Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Destroys the object at once, where Unity waits for the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.Destroy(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            // Marks the root of the target's hierarchy as kept, where Unity applies
            // DontDestroyOnLoad only to root objects and warns for any other.
            t.gameObject.kept = true;
        }

        /// <summary>Copies the hierarchy as Unity does: public and [SerializeField] fields only, references inside the copy pointing into the copy.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        {
                            object v = f.GetValue(pair.Key);
                            // Each value is copied as the same reference unless it maps into the
                            // copy. A list or plain object is therefore shared with the original,
                            // where Unity serializes it into a separate one. Public fields marked
                            // NonSerialized are copied too, which Unity skips.
                            f.SetValue(pair.Value, v != null && map.TryGetValue(v, out object mapped) ? mapped : v);
                        }
            copy.name = original.name + "(Clone)";
            copy.SetActive(original.activeSelf);
            return copy;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(from.name, from.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]) { tag = from.tag };
            if (parent == null) go.SetActive(false);
            else go.activeSelf = from.activeSelf;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = from.transform.localPosition;
            go.transform.localScale = from.transform.localScale;
            go.transform.rotation = from.transform.rotation;
            if (from.transform is RectTransform r) { ((RectTransform)go.transform).size = r.size; ((RectTransform)go.transform).pivot = r.pivot; }
            map[from] = go;
            map[from.transform] = go.transform;
            foreach (Component c in from.components.Where(c => c is not Transform))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in from.transform) CopyTree(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform { get; private set; }
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
                if (activeInHierarchy) b.Enable();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Propagate(activeInHierarchy);
        }

        internal void Propagate(bool active)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                if (active) b.Enable(); else b.Disable();
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.gameObject.Propagate(active);
        }

        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                received |= b.Call(methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    /// <summary>Position is the parent's position plus localPosition scaled by the parent's scale; rotation is kept, not applied.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get => _parent; set => SetParent(value); }
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            // Only the world position is kept. localScale stays as it was, so under a scaled
            // parent the world scale changes, where Unity adjusts localScale to keep it.
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>Finds a descendant by a path of names such as "bg/sea/1", inactive ones too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
    }

    /// <summary>A rectangle of size around its pivot; anchoredPosition is the local position.</summary>
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 size = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }

        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            if (axis == Axis.Horizontal) size.x = value; else size.y = value;
        }

        /// <summary>Bottom left, top left, top right, bottom right, in world space.</summary>
        public void GetWorldCorners(Vector3[] corners)
        {
            // An array shorter than four throws IndexOutOfRangeException here, where Unity logs an
            // error and returns.
            Vector3 p = position, s = lossyScale;
            Rect r = rect;
            corners[0] = new Vector3(p.x + r.xMin * s.x, p.y + r.yMin * s.y, p.z);
            corners[1] = new Vector3(p.x + r.xMin * s.x, p.y + r.yMax * s.y, p.z);
            corners[2] = new Vector3(p.x + r.xMax * s.x, p.y + r.yMax * s.y, p.z);
            corners[3] = new Vector3(p.x + r.xMax * s.x, p.y + r.yMin * s.y, p.z);
        }
    }
}
