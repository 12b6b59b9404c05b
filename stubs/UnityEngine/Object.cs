// Stand-in for the Unity engine: the base of the objects that the engine keeps, with Unity's
// rules for destroyed objects, copies and scene look-ups.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; it reads false once it is destroyed, as in Unity.
    /// </summary>
    public class Object
    {
        string object_name = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return object_name; }
            set { object_name = value; }
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject game_object)
                game_object.destroy();
            else if (obj is Component component && !(obj is Transform))
                component.gameObject.removeComponent(component);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// Copies the whole object with its children and field values; references inside the copied
        /// tree point at the copies, as Unity does it.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component component ? component.gameObject : original as GameObject;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = source.cloneTree(copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Transform from_transform)
                    ((Transform)pair.Value).copyFrom(from_transform);
                else if (pair.Key is Component from)
                    copyFields(from, (Component)pair.Value, copies);
            }
            // Placing the copy in the scene is what wakes its components.
            copy.transform.SetParent(parent);
            return (T)copies[original];
        }

        static void copyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                        value = mapped;
                    field.SetValue(to, value);
                }
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (Component component in Engine.sceneComponents())
            {
                if (component is T match)
                    found.Add(match);
            }
            return found.ToArray();
        }
    }
}
