// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int ids;
        int id = ++ids;
        string m_Name = "";
        internal bool dead;

        public virtual string name { get => m_Name; set => m_Name = value; }
        public override int GetHashCode() => id;
        public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
        public override string ToString() => name + " (" + GetType().FullName + ")";
        public static bool operator ==(Object a, Object b) => a is null ? b is null || b.dead : b is null ? a.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o is not null && !o.dead;

        internal Object Copy()
        {
            var o = (Object)MemberwiseClone();
            o.id = ++ids;
            return o;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is not null) EngineHost.doomed.Add((obj, EngineHost.time + t));
        }

        public static void DestroyImmediate(Object obj) => EngineHost.Kill(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go) go.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object => EngineHost.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => EngineHost.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => EngineHost.Clone(original, null, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => EngineHost.Clone(original, parent, (position, rotation));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new();
        internal bool keep, asset, self = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here, while Unity gives a plain Transform and
            // uses a RectTransform only for UI objects.
            transform = new RectTransform { go = this };
            comps.Add(transform);
            EngineHost.objects.Add(this);
            if (EngineHost.building) EngineHost.built.Add(this);
        }

        internal bool Live => !dead && !transform.root.go.asset;
        internal string Path => transform.p ? transform.p.go.Path + "/" + name : name;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.p is null || transform.p.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (self == value) return;
            bool was = activeInHierarchy;
            self = value;
            if (Live && !EngineHost.building) EngineHost.Show((value ? "[show] " : "[hide] ") + Path);
            EngineHost.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            if (c is MonoBehaviour b)
            {
                EngineHost.behaviours.Add(b);
                EngineHost.Activate(this, false);
            }
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t; t = t.p)
                if (t.go.activeInHierarchy)
                    foreach (var c in t.go.comps) if (c is T r) return r;
            return default;
        }

        internal IEnumerable<GameObject> Tree(bool all)
        {
            if (!all && !activeInHierarchy) yield break;
            yield return this;
            foreach (var k in transform.kids.ToArray())
                foreach (var g in k.go.Tree(all)) yield return g;
        }

        public static GameObject Find(string name)
        {
            var path = name.TrimStart('/');
            return EngineHost.objects.FirstOrDefault(g => g.Live && g.activeInHierarchy && (name.StartsWith("/") ? g.Path == path : g.Path == path || g.Path.EndsWith("/" + path)));
        }

        /// <summary>
        /// If no component has a matching method, nothing happens here, while Unity's default
        /// RequireReceiver option logs an error. Methods with more than one parameter are skipped.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in comps.ToArray())
            {
                var m = c.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                if (m != null) EngineHost.Run(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }));
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour b && b.awoken)
                {
                    if (value) EngineHost.Activate(go, false);
                    else EngineHost.Disable(b);
                }
            }
        }
        public bool isActiveAndEnabled => on && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enabledCalled;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.Live || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return new Coroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) => EngineHost.routines.FirstOrDefault(c => c.owner == this && c.it == routine)?.Stop();
        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        public void StopAllCoroutines() => EngineHost.routines.Where(c => c.owner == this).ToList().ForEach(c => c.Stop());
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs in this stub, unlike Unity, which also calls Awake and
        /// OnEnable on the new instance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    public class Transform : Component
    {
        internal Transform p;
        internal readonly List<Transform> kids = new();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => p; set => SetParent(value); }
        public Transform root => p ? p.root : this;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (parent == p) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            p?.kids.Remove(this);
            p = parent;
            p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p ? Vector3.Scale(ws, Inv(p.lossyScale)) : ws;
            }
            EngineHost.Changed(go, was);
        }

        public void SetSiblingIndex(int index)
        {
            if (!p) return;
            p.kids.Remove(this);
            p.kids.Insert(Math.Clamp(index, 0, p.kids.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);

        static Vector3 Inv(Vector3 s) => new(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
        public Vector3 TransformPoint(Vector3 v)
        {
            v = localPosition + localRotation * Vector3.Scale(localScale, v);
            return p ? p.TransformPoint(v) : v;
        }
        public Vector3 InverseTransformPoint(Vector3 v) => Vector3.Scale(Inv(localScale), Quaternion.Inverse(localRotation) * ((p ? p.InverseTransformPoint(v) : v) - localPosition));
        public Vector3 position
        {
            get => p ? p.TransformPoint(localPosition) : localPosition;
            set => localPosition = p ? p.InverseTransformPoint(value) : value;
        }
        public Quaternion rotation
        {
            get => p ? p.rotation * localRotation : localRotation;
            set => localRotation = p ? Quaternion.Inverse(p.rotation) * value : value;
        }
        public Vector3 lossyScale => p ? Vector3.Scale(p.lossyScale, localScale) : localScale;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new(100, 100);
        /// <summary>
        /// This is simply localPosition in x and y, whereas in Unity anchoredPosition is measured
        /// from the anchors, so the two match only for centred anchors.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
        /// <summary>
        /// The pivot is taken to be the centre and anchors are ignored, while Unity places the rect
        /// by the RectTransform's pivot, for example at (0, 0) for a pivot in the lower left.
        /// </summary>
        public Rect rect => new(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
