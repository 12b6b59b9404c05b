/*
 * Runs the game as a console program: after asking for the Map scene, it reads one command per
 * line until end of input or quit. Each command goes through act, then one engine frame runs, then
 * loadRequestedScene builds any scene request taken from Engine, and finally show prints the
 * result. Because of this order, a scene requested during act or the frame is already built when
 * show prints.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace example
{
    /// <summary>
    /// The start: the host's part of the engine. It loads the map, runs the frame loop, takes one
    /// user action a line from standard input and prints what the screen would show.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            // Invariant culture makes float.Parse read a dot as the decimal point, whatever the
            // machine's locale.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            SceneManager.LoadScene("Map", LoadSceneMode.Single);
            loadRequestedScene();
            show();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Runs of spaces count as one separator, so a blank line yields no words and is
                // skipped without running a frame.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                Console.WriteLine("> " + line.Trim());
                act(words);
                Engine.RunFrame();
                loadRequestedScene();
                show();
            }
        }

        /// <summary>
        /// Calls what the scene's buttons, hover zones and input would call.
        /// </summary>
        static void act(string[] words)
        {
            // A missing argument becomes an empty string, which matches no action name these
            // scenes store.
            string argument = words.Length > 1 ? words[1] : string.Empty;
            TmpMapScene map = Scenes.map_scene;
            switch (words[0])
            {
                case "click":
                    call(Scenes.clicks, argument);
                    break;
                case "hover":
                    call(Scenes.hovers, argument);
                    break;
                case "leave":
                    // map is null outside the map scene, because Scenes.build clears it, so these
                    // commands do nothing there.
                    if (map)
                        map.hideBubble();
                    break;
                case "zone":
                    if (map)
                        map.mouseOverHoverZone(int.Parse(argument));
                    break;
                case "unzone":
                    if (map)
                        map.mouseExitHoverZone(int.Parse(argument));
                    break;
                case "drag":
                    if (map)
                    {
                        map.pointerDown();
                        // drag takes two numbers, the mouse offset in x and y. For example, 'drag
                        // 100 -50' presses, moves the mouse by (100, -50, 0), lets one frame pass
                        // with the pointer held, and then releases.
                        Engine.SetMousePosition(Input.mousePosition + new Vector3(float.Parse(argument), float.Parse(words[2])));
                        Engine.RunFrame();
                        map.pointerUp();
                    }
                    break;
                case "key":
                    // The argument is parsed as a KeyCode name, case-sensitively, so 'key Escape'
                    // works and 'key escape' throws.
                    Engine.ReleaseKey(Enum.Parse<KeyCode>(argument));
                    break;
                case "wait":
                    Engine.Run(float.Parse(argument));
                    break;
                case "load":
                    SceneManager.LoadScene(argument, LoadSceneMode.Single);
                    break;
                default:
                    Console.WriteLine("unknown action: " + words[0]);
                    break;
            }
        }

        static Vector3 place(Component shown)
        {
            // The map pans by its anchored position, as UI panels do.
            RectTransform rect = shown.transform as RectTransform;
            if (rect && (rect.anchoredPosition.x != 0 || rect.anchoredPosition.y != 0))
                return (Vector3)rect.anchoredPosition;
            return shown.transform.position;
        }

        /// <summary>
        /// The animation that a unit's Animator plays, as the screen would show it.
        /// </summary>
        static string playing(Component shown)
        {
            Animator animator = shown.GetComponent<Animator>();
            if (!animator)
                return string.Empty;
            // The state for argument 1 is printed when it is not null; otherwise the state for
            // argument 0 is printed.
            return " playing " + (animator.GetPlayedState(1) ?? animator.GetPlayedState(0));
        }

        static void call(Dictionary<string, Action> actions, string name)
        {
            if (actions.TryGetValue(name, out Action action))
                action();
            else
                Console.WriteLine("nothing here is called " + name);
        }

        static void loadRequestedScene()
        {
            // Requests are taken until none remain, so a scene asked for while another one is
            // starting is built in the same call.
            for (string scene = Engine.TakeSceneRequest(); scene != null; scene = Engine.TakeSceneRequest())
            {
                Engine.Clear();
                Scenes.build(scene);
                // One frame runs before Scenes.started, so the new objects have had their first
                // frame before a level's AddWorker brings in the workers.
                Engine.RunFrame();
                Scenes.started();
            }
        }

        /// <summary>
        /// The scene's name and its active objects that show a text or a sprite.
        /// </summary>
        static void show()
        {
            Console.WriteLine("== scene " + SceneManager.GetActiveScene().name);
            // FindObjectsOfType skips inactive objects, so hidden buttons, auras and tutors are
            // not printed. A text is printed even when it is empty, while images and sprite
            // renderers without a sprite are skipped.
            foreach (Component shown in UnityEngine.Object.FindObjectsOfType<Component>())
            {
                if (shown is Text text)
                    Console.WriteLine("  " + shown.name + ": \"" + text.text.Replace("\n", " / ") + "\"");
                else if (shown is Image image && image.sprite)
                    Console.WriteLine("  " + shown.name + ": " + image.sprite.name + " at " + place(shown));
                else if (shown is SpriteRenderer sprite && sprite.sprite)
                    Console.WriteLine("  " + shown.name + ": " + sprite.sprite.name + " at " + shown.transform.position + playing(shown));
            }
        }
    }
}
