// Stand-in for the Unity engine: components, the transforms that place them, and the behaviours
// that the frame loop calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject; its name is its object's name.
    /// </summary>
    public class Component : Object
    {
        internal GameObject game_object;

        public GameObject gameObject
        {
            get { return game_object; }
        }

        public Transform transform
        {
            get { return game_object.transform; }
        }

        public override string name
        {
            get { return game_object.name; }
            set { game_object.name = value; }
        }

        public T GetComponent<T>()
        {
            return game_object.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position, scale and place in the tree; positions are kept in world space, plainly.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parent_transform;
        internal List<Transform> children = new List<Transform>();
        Vector3 world_position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// The place in the world; the children move along with it.
        /// </summary>
        public Vector3 position
        {
            get { return world_position; }
            set
            {
                Vector3 shift = value - world_position;
                world_position = value;
                children.ForEach(c => c.position = c.position + shift);
            }
        }

        public Transform parent
        {
            get { return parent_transform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform new_parent)
        {
            bool was_active = gameObject.activeInHierarchy;
            if (parent_transform)
                parent_transform.children.Remove(this);
            else
                Engine.roots.Remove(gameObject);
            parent_transform = new_parent;
            gameObject.in_scene = new_parent == null;
            if (new_parent)
                new_parent.children.Add(this);
            else
                Engine.roots.Add(gameObject);
            if (!was_active && gameObject.activeInHierarchy)
                Engine.activate(gameObject);
        }

        internal virtual void copyFrom(Transform from)
        {
            world_position = from.world_position;
            localScale = from.localScale;
        }

        /// <summary>
        /// Takes the place of another transform in its object and in the tree.
        /// </summary>
        internal void replace(Transform old)
        {
            game_object = old.game_object;
            copyFrom(old);
            parent_transform = old.parent_transform;
            if (parent_transform)
                parent_transform.children[parent_transform.children.IndexOf(old)] = this;
            children = old.children;
            children.ForEach(c => c.parent_transform = this);
        }
    }

    /// <summary>
    /// The transform of UI objects; anchoredPosition is the top-left anchored place.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Rect rect
        {
            get { return new Rect(sizeDelta.x, sizeDelta.y); }
        }

        internal override void copyFrom(Transform from)
        {
            base.copyFrom(from);
            if (from is RectTransform rect_from)
            {
                anchoredPosition = rect_from.anchoredPosition;
                sizeDelta = rect_from.sizeDelta;
                pivot = rect_from.pivot;
            }
        }
    }

    /// <summary>
    /// A script: the frame loop calls its Awake, OnEnable, Start and Update, and runs its
    /// coroutines.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            // Runs to its first yield at once, as in Unity.
            coroutine.step();
            if (!coroutine.done)
                Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
                coroutine.done = true;
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.ForEach(c => { if (c.owner == this) c.done = true; });
        }

        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }
    }
}
