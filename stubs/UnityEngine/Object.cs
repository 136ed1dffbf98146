// Stand-in for the Unity engine: objects, components and transforms, written from what the game's
// scripts call. Not the engine's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        /// <summary>
        /// Clones the object with its children and components. Fields that point at a part of the
        /// original's hierarchy point at the clone's own part.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var map = new Dictionary<Object, Object>();
            GameObject clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;

            foreach (var pair in map) {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map);
            }
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;

            foreach (Component component in original.components) {
                var added = (Component)Activator.CreateInstance(component.GetType());
                added.gameObject = copy;
                copy.components.Add(added);
                map[component] = added;
            }
            foreach (Transform child in original.transform.children) {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = field.GetValue(from);
                    if (value is Object part && map.TryGetValue(part, out Object own))
                        value = own;
                    field.SetValue(to, value);
                }
            }
        }

        public static void Destroy(Object obj) {
            obj.destroyed = true;
            if (obj is GameObject gameObject) {
                foreach (Component component in gameObject.components) {
                    component.destroyed = true;
                }
                foreach (Transform child in gameObject.transform.children) {
                    Destroy(child.gameObject);
                }
            }
            MonoBehaviour.StopInactive();
        }

        public static void DontDestroyOnLoad(Object target) {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// The components of type T on active objects, in the order the objects were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            activeSelf = value;
            MonoBehaviour.StopInactive();
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    /// <summary>
    /// Position and rotation relative to the parent; no scale.
    /// </summary>
    public class Transform : Component, IEnumerable {
        internal readonly List<Transform> children = new List<Transform>();
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 localPosition;
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>
        /// Keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform newParent) {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void Rotate(Vector3 eulers) {
            localRotation = (localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z)).normalized;
        }

        public void Translate(Vector3 translation) {
            position += rotation * translation;
        }

        /// <summary>
        /// Turns the forward axis (+z) toward a world point, keeping up as near to +y as it can.
        /// </summary>
        public void LookAt(Vector3 worldPosition) {
            Vector3 forward = worldPosition - position;
            float length = forward.magnitude;
            if (length < 1e-5f)
                return;

            double pitch = -Math.Asin(forward.y / length) * 180 / Math.PI;
            double yaw = Math.Atan2(forward.x, forward.z) * 180 / Math.PI;
            rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }
}
