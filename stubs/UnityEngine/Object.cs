// Stand-in for the Unity engine: objects, the scene they live in, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null and tests false, as in the engine.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other) || (other == null && IsNull(this));
        public override int GetHashCode() => base.GetHashCode();

        // Copies a GameObject with its children and components into the scene.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject can be copied here: a component passed in fails this cast, whereas
            // Unity clones the component's whole GameObject and returns the matching component of
            // the copy.
            GameObject copy = GameObject.Copy((GameObject)(Object)original, map);
            foreach (var pair in map.Where(p => p.Key is Component))
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Enter();
            Host.Wake(copy);
            return (T)(Object)copy;
        }

        // Public values and the scripts' own fields are copied; references into the copy are re-pointed.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields of script types are copied too, whereas Unity copies only
                    // serialized fields; a List field is also shared with the original here, while
                    // Unity gives the copy its own list.
                    if (t.Assembly == typeof(Object).Assembly && !f.IsPublic)
                    {
                        continue;
                    }
                    object value = f.GetValue(from);
                    if (value is Array array)
                    {
                        array = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                        {
                            array.SetValue(Remap(array.GetValue(i), map), i);
                        }
                        value = array;
                    }
                    f.SetValue(to, Remap(value, map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        // Takes effect at the end of the frame once t scaled seconds have passed.
        public static void Destroy(Object obj, float t)
        {
            if (obj)
            {
                Host.destroyQueue.Add((obj, Time.time + t));
            }
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (this is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    child.gameObject.DestroyNow();
                }
                go.transform.SetLocalParent(null);
                go.components.ForEach(c => c.destroyed = true);
                Host.scene.Remove(go);
            }
            else if (this is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            destroyed = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;

        public GameObject(string name) : this(name, new Transform())
        {
            Enter();
        }

        GameObject(string name, Transform transform)
        {
            this.name = name;
            Attach(transform);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Transform t)
            {
                transform = t;
            }
        }

        internal void Enter()
        {
            Host.scene.Add(this);
            transform.children.ForEach(child => child.gameObject.Enter());
        }

        internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, (Transform)Activator.CreateInstance(original.transform.GetType(), true));
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetLocalParent(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Unlike Unity, which runs Awake on the new component inside AddComponent when the object
        /// is active, nothing is called here.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            if (c is Transform t)
            {
                t.SetLocalParent(transform.parent);
                transform.children.ForEach(child => child.SetLocalParent(t));
                transform.parent = null;
                components.Remove(transform);
            }
            Attach(c);
            return c;
        }

        public bool active => activeInHierarchy;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Wake(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are searched too, whereas Unity's overloads without
            // includeInactive skip components on inactive objects.
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        // Active objects in the scene, in the order they were made.
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws.
            return Host.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs to the first yield now; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Host.Routine { owner = this, body = routine };
            Host.routines.Add(r);
            Host.Advance(r);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Repeat { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetLocalParent(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetLocalParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            parentTransform?.children.Add(this);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : parentTransform.rotation.inverse * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : parentTransform.rotation.inverse * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        // Setting up turns the object so that its local up points along the value.
        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public Vector3 right => rotation * Vector3.right;

        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }
    }

    public class RectTransform : Transform
    {
    }
}
