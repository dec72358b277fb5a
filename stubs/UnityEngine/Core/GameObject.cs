// Stand-in for UnityEngine's GameObject: components, activation, tag, layer, scene membership.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool isAsset;
        internal SceneData sceneData;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            isAsset = Host.prefabScope > 0;
            sceneData = isAsset ? null : Host.SceneForNewObject();
            var transformType = components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)Activator.CreateInstance(transformType, true);
            transform.gameObjectField = this;
            this.components.Add(transform);
            Host.objects.Add(this);
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get; internal set; }

        public GameObject gameObject => this;

        /// <summary>
        /// Any string is accepted here, whereas Unity throws when the tag is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any number is kept here, whereas Unity logs an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public Scene scene => new Scene(transform.root.gameObject.sceneData);

        public bool activeSelf => activeSelfField;

        public bool activeInHierarchy => !destroyed && activeSelfField && (transform.parent != null ? transform.parent.gameObject.activeInHierarchy : !isAsset);

        [Obsolete("use activeSelf / SetActive")]
        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        public void SetActive(bool value)
        {
            if (activeSelfField == value)
            {
                return;
            }
            activeSelfField = value;
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// RequireComponent attributes are not read, so required components are not added the way
        /// Unity adds them.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return transform.GetType() == componentType ? transform : ReplaceTransform(componentType);
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectField = this;
            components.Add(c);
            Host.Register(c);
            if (c is MonoBehaviour m)
            {
                Host.Refresh(m);
            }
            return c;
        }

        private Transform ReplaceTransform(Type type)
        {
            var old = transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.gameObjectField = this;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            t.parentField = old.parentField;
            if (old.parentField != null)
            {
                old.parentField.children[old.parentField.children.IndexOf(old)] = t;
            }
            foreach (var child in old.children)
            {
                child.parentField = t;
                t.children.Add(child);
            }
            components[components.IndexOf(old)] = t;
            old.destroyed = true;
            transform = t;
            return t;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.isAsset)
            {
                return;
            }
            result.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToList())
            {
                Collect(child.gameObject, includeInactive, result);
            }
        }

        public T GetComponentInParent<T>(bool includeInactive = false) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            for (var t = transform; t != null; t = t.parent)
            {
                if (includeInactive || t.gameObject.activeInHierarchy || t.gameObject.isAsset)
                {
                    result.AddRange(t.gameObject.GetComponents<T>());
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Only a whole name matches here, whereas Unity's Find also accepts a path with slashes
        /// that names a parent and then a child.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Host.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }
}
