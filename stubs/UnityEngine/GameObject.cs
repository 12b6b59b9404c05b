// Stand-in for the Unity engine: a scene object with its components, its transform and its active
// state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A scene object; a new one stands at the scene's root, unless the host keeps it as a prefab.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool in_scene;
        bool active_self = true;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool put_in_scene)
        {
            this.name = name;
            transform = new Transform();
            transform.game_object = this;
            components.Add(transform);
            if (put_in_scene)
            {
                Engine.roots.Add(this);
                in_scene = true;
            }
        }

        public Transform transform
        {
            get;
            private set;
        }

        public bool activeSelf
        {
            get { return active_self; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active_self)
                    return false;
                return transform.parent ? transform.parent.gameObject.activeInHierarchy : in_scene;
            }
        }

        /// <summary>
        /// Only a change to active is passed on to the engine, and setting false just clears the
        /// flag, unlike Unity, whose SetActive(false) also disables the object's behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was_active = activeInHierarchy;
            active_self = value;
            if (!was_active && activeInHierarchy)
                Engine.activate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)addComponent(typeof(T));
        }

        internal Component addComponent(Type type)
        {
            // UI components live on a RectTransform, as in Unity.
            if (type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI")
                makeRectTransform();
            if (type == typeof(RectTransform))
                return transform;
            Component component = (Component)Activator.CreateInstance(type, true);
            component.game_object = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                Engine.enable(behaviour);
            return component;
        }

        void makeRectTransform()
        {
            if (transform is RectTransform)
                return;
            RectTransform rect = new RectTransform();
            rect.replace(transform);
            components[0] = rect;
            transform = rect;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T match)
                    return match;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return default(T);
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in transform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null)
                    return found;
            }
            return default(T);
        }

        internal void removeComponent(Component component)
        {
            component.destroyed = true;
            components.Remove(component);
        }

        /// <summary>
        /// The object and its whole subtree are unlinked and marked destroyed at once, so they read
        /// false straight away, unlike Unity, where Destroy takes effect after the current frame's
        /// update.
        /// </summary>
        internal void destroy()
        {
            if (transform.parent)
                transform.parent.children.Remove(transform);
            Engine.roots.Remove(this);
            markDestroyed();
        }

        void markDestroyed()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.markDestroyed());
        }

        /// <summary>
        /// A copy kept out of the scene, with its children and new components of the same types.
        /// </summary>
        internal GameObject cloneTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name, false);
            copy.active_self = active_self;
            if (transform is RectTransform)
                copy.makeRectTransform();
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                Component part = (Component)Activator.CreateInstance(component.GetType(), true);
                part.game_object = copy;
                copy.components.Add(part);
                copies[component] = part;
            }
            foreach (Transform child in transform.children)
            {
                GameObject child_copy = child.gameObject.cloneTree(copies);
                child_copy.transform.parent_transform = copy.transform;
                copy.transform.children.Add(child_copy.transform);
            }
            return copy;
        }
    }
}
