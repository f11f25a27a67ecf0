// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members the game's scripts, the start and the tests call.
// A destroyed object, and a component on no object, compare equal to null; Instantiate and
// Destroy hand on to Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.Gone;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Gone, bNull = b is null || b.Gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        internal Object Clone() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object
        {
            // Casts the original to GameObject, so passing a component throws an
            // InvalidCastException here; Unity clones the component's object and returns the
            // copy's component.
            GameObject source = (GameObject)(Object)original;
            return (T)(Object)Engine.Instantiate(source, source.transform.position, source.transform.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)Engine.Instantiate((GameObject)(Object)original, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj) Engine.DestroyLater(obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool active = true, prefab;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsPrefab => prefab || (!(transform.parent is null) && transform.parent.gameObject.IsPrefab);

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.WakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public bool CompareTag(string t) => tag == t;
        public static GameObject Find(string name) => Engine.LiveObjects().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.LiveObjects().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Gone => destroyed || gameObject is null || gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public bool CompareTag(string t) => gameObject.CompareTag(t);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Position is kept relative to the parent (no parent rotation or scale); rotation as Euler angles.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 local;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            get => parentTransform is null ? local : parentTransform.position + local;
            set => local = parentTransform is null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;
        /// <summary>
        /// Adds to the stored Euler angles with no wrap, so an angle can go below 0; Unity composes
        /// the rotation and reads eulerAngles back in 0 to 360.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation = Quaternion.Euler(rotation.eulerAngles + new Vector3(x, y, z));
    }
}
