// Stand-in for UnityEngine.GameObject: components, activation and look-up by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf0 = true;
        internal bool isAsset;
        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives a plain Transform unless
            // the object is part of a UI.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (register) Engine.AddRoot(this);
        }

        public bool activeSelf
        {
            get { return activeSelf0; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf0 && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf0 == value) return;
            activeSelf0 = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// Engine components that a scene file would hold are added blank when missing; the game's own
        /// behaviours give null, as in Unity.
        /// </summary>
        public T GetComponent<T>() where T : Component
        {
            if (TryGetComponent(out T found)) return found;
            return Placeholder.IsEngineComponent(typeof(T)) ? AddComponent<T>() : null;
        }

        public bool TryGetComponent<T>(out T component) where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    component = t;
                    return true;
                }
            }
            component = null;
            return false;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            if (!activeInHierarchy && !isAsset) return null;
            if (TryGetComponent(out T found)) return found;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeSelf) continue;
                T t = child.gameObject.GetComponentInChildren<T>();
                if (t != null) return t;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            Engine.Refresh(this);
            return c;
        }

        /// <summary>
        /// A name with slashes is compared whole here, while Unity reads it as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.All(false))
                if (go.name == name) return go;
            return null;
        }
    }
}
