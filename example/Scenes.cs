using System;
using System.Collections.Generic;
using System.Reflection;
using game;
using UnityEngine;
using UnityEngine.UI;

namespace example
{
    /// <summary>
    /// The host's part of a scene load: builds the scene that Unity would load (the scenes
    /// themselves are not written) and wires its buttons, as the scene's onClick entries would.
    /// </summary>
    public static class Scenes
    {
        public static readonly Dictionary<string, Action> clicks = new Dictionary<string, Action>();
        public static readonly Dictionary<string, Action> hovers = new Dictionary<string, Action>();
        public static TmpMapScene map_scene;
        static AddWorker level_start;
        static readonly List<GameObject> roots = new List<GameObject>();

        /// <summary>
        /// Builds the named scene: the map, a level for "Level_N", else an empty scene.
        /// </summary>
        public static void build(string scene)
        {
            clicks.Clear();
            hovers.Clear();
            map_scene = null;
            level_start = null;
            if (scene == "Map")
                MapScene.build();
            else if (scene.StartsWith("Level_"))
                LevelScene.build();
            // Every object is placed at once, so each script wakes with the scene's settings.
            roots.ForEach(r => r.transform.SetParent(null));
            roots.Clear();
        }

        /// <summary>
        /// The scene's events when it has started: a level's AddWorker brings the workers.
        /// </summary>
        public static void started()
        {
            if (level_start)
                level_start.add();
        }

        public static GameObject make(string name, GameObject parent, Vector3 position)
        {
            GameObject made = new GameObject(name);
            if (parent)
            {
                made.transform.SetParent(parent.transform);
            }
            else
            {
                Engine.MakePrefab(made);
                roots.Add(made);
            }
            made.transform.position = position;
            return made;
        }

        public static Image image(GameObject owner, string sprite)
        {
            Image made = owner.AddComponent<Image>();
            made.sprite = new Sprite(sprite);
            return made;
        }

        public static Text text(GameObject owner, string value)
        {
            Text made = owner.AddComponent<Text>();
            made.text = value;
            return made;
        }

        /// <summary>
        /// Sets a private serialized field, as Unity's scene loading does.
        /// </summary>
        public static void serialize(object component, string field, object value)
        {
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        }

        public static GameObject find(string name)
        {
            foreach (Transform found in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (found.name == name)
                    return found.gameObject;
            }
            return null;
        }

        internal static void setLevelStart(AddWorker add_worker)
        {
            level_start = add_worker;
        }
    }
}
