// Простая замена (plain stand-in) движка Unity: объекты, игровые объекты и компоненты.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; } = "";
        internal bool destroyed;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects are copied here: a component passed in becomes null and fails,
            // while Unity copies the component's whole object and returns the copied component.
            var copy = Copy(original as GameObject, original.name + " (Clone)", null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original as GameObject, original.name + " (Clone)", parent) as T;
        }

        // Копия объекта с компонентами (их поля копируются) и детьми
        private static GameObject Copy(GameObject original, string name, Transform parent)
        {
            var copy = new GameObject(name);
            copy.active = original.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;

            foreach (var component in original.components.Skip(1))
            {
                // Components are shallow copies, so their fields still point at the original's
                // objects, whereas Unity remaps references inside the copied hierarchy to the
                // copies.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                    behaviour.started = false;
                copy.components.Add(clone);
            }

            foreach (var child in original.transform.children.ToList())
                Copy(child.gameObject, child.name, copy.transform);

            return copy;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            PlayerLoop.destroys.Add((obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
        {
            return PlayerLoop.scene.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            foreach (var type in components)
                AddComponent(type);
            PlayerLoop.scene.Add(this);
        }

        public void SetActive(bool value)
        {
            PlayerLoop.Change(this, () => active = value);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        internal IEnumerable<GameObject> Subtree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);

            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Serialization.FillNulls(component);
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        /// <summary>
        /// Position and the two rotations are independent values here: children do not follow their
        /// parent and rotation is not derived from localRotation, unlike Unity's linked transforms.
        /// </summary>
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Quaternion localRotation { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set => PlayerLoop.Change(gameObject, () => isEnabled = value);
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var instance = Activator.CreateInstance<T>();
            Serialization.FillNulls(instance);
            return instance;
        }
    }

    // Как сериализатор Unity: строки, массивы и списки в полях никогда не null
    internal static class Serialization
    {
        public static void FillNulls(object target)
        {
            foreach (var field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var type = field.FieldType;
                if (field.GetValue(target) != null)
                    continue;
                if (type == typeof(string))
                    field.SetValue(target, "");
                else if (type.IsArray)
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType)
                    field.SetValue(target, Activator.CreateInstance(type));
            }
        }
    }
}
