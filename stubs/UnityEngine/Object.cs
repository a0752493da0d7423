// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform, ScriptableObject and the inspector attributes).
// Destroyed objects compare equal to null; Instantiate clones a hierarchy copying serialized fields only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        readonly int _id = ++_nextId;
        internal bool _destroyed;
        string _name = "";

        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => _id;

        static bool IsNull(Object o) => (object)o == null || o._destroyed;
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => _id;
        public override string ToString() => $"{name} ({GetType().Name})";

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)Cloner.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        public static T Instantiate<T>(T original, Transform parent) where T : Object
            => (T)Cloner.Clone(original, go => go.transform.SetParent(parent, false));
        public static Object Instantiate(Object original) => Cloner.Clone(original, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate<Object>(original, position, rotation);

        public static void Destroy(Object obj, float t = 0) { if (obj) Engine.ScheduleDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (obj) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : target as GameObject;
            if (go) Engine.MoveToDontDestroy(go.transform.root.gameObject);
        }
        public static Object FindObjectOfType(Type type) => (Object)Engine.FindAll(type, false).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindAll(typeof(T), false).Cast<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _active = true;
        internal bool _isAsset;
        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag is set that the project
        /// does not define.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// A plain field with no range check; Unity's layer property logs an error for values
        /// outside 0 to 31.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            _transform = new Transform();
            Attach(_transform);
            Engine.Register(this);
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool detached)
        {
            this.name = name;
            _isAsset = detached;
            _transform = new Transform();
            Attach(_transform);
        }

        /// <summary>Stand-in only: an object that belongs to no scene (a prefab or asset): it gets no messages,
        /// Find* ignores it and it survives scene loads; instantiating it gives a live copy.</summary>
        public static GameObject CreateAsset(string name)
        {
            return new GameObject(name, true);
        }

        internal void Attach(Component c) { c._gameObject = this; _components.Add(c); }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
        internal bool isAsset => _transform.root.gameObject._isAsset;
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && !(_transform is RectTransform))
            {
                var rt = new RectTransform();
                rt.CopyFrom(_transform);
                _components[_components.IndexOf(_transform)] = rt;
                rt._gameObject = this;
                _transform = rt;
                return rt;
            }
            if (type == typeof(Transform) || type == typeof(RectTransform)) return _transform;
            // RequireComponent and DisallowMultipleComponent are not honoured in this stub, unlike
            // Unity.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => _components.Where(c => !c._destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go._components.Where(c => !c._destroyed).OfType<T>());
            foreach (var child in go._transform._children.ToArray()) Collect(child.gameObject, list, includeInactive);
        }
        /// <summary>
        /// Inactive parents, and this object when inactive, are searched too, unlike Unity, whose
        /// parameterless GetComponentInParent skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject._transform;
        public override string name { get => _gameObject.name; set => _gameObject.name = value; }
        public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => _gameObject.GetComponent(type);
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
        public bool CompareTag(string t) => tag == t;
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool _awoken, _started, _enabledState;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; Engine.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => !_destroyed && m_Enabled && _gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
            => StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName, 0).Invoke(this, null));
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
        public void CancelInvoke() => Engine.CancelInvoke(this);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only constructs the object; Unity's CreateInstance also calls Awake and OnEnable on it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Transform : Component, IEnumerable
    {
        [SerializeField] internal Vector3 m_LocalPosition;
        [SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_LocalScale = Vector3.one;
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        internal void CopyFrom(Transform t)
        {
            m_LocalPosition = t.m_LocalPosition; m_LocalRotation = t.m_LocalRotation; m_LocalScale = t.m_LocalScale;
            _parent = t._parent;
            if (_parent != null) _parent._children[_parent._children.IndexOf(t)] = this;
            _children.AddRange(t._children);
            foreach (var c in _children) c._parent = this;
        }

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount => _children.Count;
        public Transform GetChild(int i) => _children[i];
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();
        /// <summary>
        /// Matches a direct child's name only; Unity also accepts slash-separated paths to deeper
        /// descendants.
        /// </summary>
        public Transform Find(string n) => _children.FirstOrDefault(c => c.name == n);

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == _parent) return;
            Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            Engine.Reparent(this, p);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p != null ? p.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            bool now = gameObject.activeInHierarchy;
            if (was != now) Engine.ActiveChanged(gameObject, now);
        }
        static float Div(float a, float b) => b == 0 ? a : a / b;
        public void SetAsLastSibling() { if (_parent != null) { _parent._children.Remove(this); _parent._children.Add(this); } }
        /// <summary>
        /// A root always gives 0 here, where Unity gives its index among the scene's root objects.
        /// </summary>
        public int GetSiblingIndex() => _parent != null ? _parent._children.IndexOf(this) : 0;

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 lossyScale => _parent == null ? m_LocalScale : Vector3.Scale(_parent.lossyScale, m_LocalScale);
        public Quaternion rotation
        {
            get => _parent == null ? m_LocalRotation : _parent.rotation * m_LocalRotation;
            set => m_LocalRotation = _parent == null ? value : _parent.rotation.inverse * value;
        }
        public Vector3 position
        {
            get => _parent == null ? m_LocalPosition : _parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }
        /// <summary>
        /// Setter only; Unity's eulerAngles can also be read.
        /// </summary>
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale; var v = rotation.inverse * (p - position);
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => rotation.inverse * d;
        /// <summary>
        /// Moves in world space, whereas Unity's one-argument Translate defaults to Space.Self and
        /// moves along the object's own axes.
        /// </summary>
        public void Translate(Vector3 d) => position += d;
    }

    public class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100, 100);
        [SerializeField] Vector2 m_AnchoredPosition;
        public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
        public Vector2 anchoredPosition { get => m_AnchoredPosition; set { m_AnchoredPosition = value; localPosition = value; } }
        /// <summary>Centred on the pivot.</summary>
        public Rect rect => new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y);
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    /// <summary>
    /// The bounds are dropped, unlike Unity, whose RangeAttribute keeps them in public min and max
    /// fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
