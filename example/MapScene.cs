/*
 * Builds the map scene in code: a camera, the sound and scene managers, and a MapScene object
 * whose TmpMapScene gets every field it reads, from medal icons and level buttons to both path
 * graphs, texts and hidden tutors. The TmpMapScene is stored in Scenes.map_scene so that Program
 * can send it pointer and hover events. Each button's click and hover are stored in Scenes.clicks
 * and Scenes.hovers under the button's object name, which is the name Program's click and hover
 * commands look up.
 */
using System.Collections.Generic;
using game;
using UnityEngine;
using UnityEngine.UI;

namespace example
{
    /// <summary>
    /// The map scene that TmpMapScene runs: 50 normal levels, 20 collection levels from 51, the
    /// mini games, bonus levels, both paths at 5 points a level, and the map's texts and buttons.
    /// </summary>
    public static class MapScene
    {
        /// <summary>
        /// Standard levels are numbered 1 to 50, and collection levels follow from 51 to 70.
        /// </summary>
        public const int standard_count = 50;
        public const int collect_count = 20;

        public static void build()
        {
            GameObject camera = Scenes.make("Camera", null, new Vector3(0, 0, -10));
            camera.AddComponent<Camera>();
            GameObject sound = Scenes.make("SoundManager", null, Vector3.zero);
            sound.AddComponent<AudioSource>();
            sound.AddComponent<CSoundManager>().click_sound = new AudioClip("click");
            Scenes.make("SceneManager", null, Vector3.zero).AddComponent<CSceneManager>();

            GameObject scene = Scenes.make("MapScene", null, Vector3.zero);
            scene.AddComponent<AudioSource>().clip = new AudioClip("level_open");
            TmpMapScene map = scene.AddComponent<TmpMapScene>();
            // Scenes.build resets map_scene to null before each build, so it is set only while the
            // map scene is loaded.
            Scenes.map_scene = map;

            map.map = Scenes.make("map", null, Vector3.zero);
            Scenes.image(map.map, "map").GetComponent<RectTransform>().sizeDelta = new Vector2(3000, 2000);
            map.map_positions = new List<Vector2> { new Vector2(-889, 500), new Vector2(-1300, 800), new Vector2(-1700, 1100), new Vector2(-2100, 1500) };
            // Each kind gets two sprites, kind_icon_0 and kind_icon_1.
            map.gold_icon = icons("gold");
            map.silver_icon = icons("silver");
            map.bronze_icon = icons("bronze");
            map.standard_icon = icons("standard");
            map.fingers_icon = icons("finger");
            map.puzzle_levels = new List<int> { 3, 7, 15 };

            // Standard buttons start active and collection buttons start hidden; neither kind has
            // an aura.
            map.standard_levels = levels(map, 1, standard_count, true, false);
            map.collect_levels = levels(map, standard_count + 1, collect_count, false, false);
            map.mini_levels = new List<GameObject>();
            // Each mini game number makes one active button with an aura. Level 105 is a hidden
            // mini collection level, and the bonus buttons are 201 to 210, active and with auras.
            foreach (int level in new int[] { 101, 102, 103, 104, 1001, 1002, 1003, 1004 })
                map.mini_levels.AddRange(levels(map, level, 1, true, true));
            map.mini_collect_levels = levels(map, 105, 1, false, true);
            map.bonus_levels = levels(map, 201, 10, true, true);

            GameObject switch_levels = Scenes.make("SwitchLevels", map.map, new Vector3(0, 100));
            GameObject switch_button = Scenes.make("SwitchButton", switch_levels, new Vector3(0, 100));
            Scenes.image(switch_button, "switch");
            Button button = switch_button.AddComponent<Button>();
            // The lambdas capture the local button, so the click and the hover reach this button's
            // component.
            Scenes.clicks["SwitchButton"] = () => map.switchButtons(button);
            Scenes.hovers["SwitchButton"] = () => map.showBubble(button);

            // The paths have five points per level: 250 points for the standard path and 100 for
            // the collection path, at x = 0, 10, 20 and so on, all at y = -50.
            map.path_graf = path("path_graf", standard_count);
            map.path_graf_CE = path("path_graf_CE", collect_count);
            // Each template is the single point child of a road object; road_SE starts active and
            // road_CE starts hidden.
            map.point_template_SE = pathPoint("road_SE", map.map, true);
            map.point_template_CE = pathPoint("road_CE", map.map, false);

            map.finger = Scenes.make("finger", null, Vector3.zero);
            Scenes.image(Scenes.make("finger_img", map.finger, Vector3.zero), "finger");
            map.bubble = Scenes.make("bubble", null, Vector3.zero);
            Scenes.text(Scenes.make("bubble_text", map.bubble, Vector3.zero), string.Empty);
            map.bubble.SetActive(false);
            map.complete_se_text = Scenes.make("complete_se_text", null, Vector3.zero);
            Scenes.text(map.complete_se_text, string.Empty);
            map.complete_ce_text = Scenes.make("complete_ce_text", null, Vector3.zero);
            Scenes.text(map.complete_ce_text, string.Empty);
            map.complete_ce_text.SetActive(false);
            map.anh_count_text = Scenes.text(Scenes.make("anh_count_text", null, Vector3.zero), string.Empty);
            map.dark_panel = Scenes.image(Scenes.make("dark_panel", null, Vector3.zero), "dark_panel");
            // The dark panel starts fully transparent and inactive.
            map.dark_panel.color = new Color(0, 0, 0, 0);
            map.dark_panel.gameObject.SetActive(false);
            map.collect_levels_tutor = tutor("collect_levels_tutor", "New: the collection levels");
            map.minigame_tutor = tutor("minigame_tutor", "A mini game is open");
            map.bonus_lvl_tutor = tutor("bonus_lvl_tutor", "A bonus level is open");

            foreach (string scene_name in new string[] { "MainMenu", "Awards" })
            {
                GameObject scene_button = Scenes.make(scene_name, null, new Vector3(600, 300));
                Scenes.text(scene_button, scene_name);
                scene_button.AddComponent<Button>();
                // The foreach variable is fresh on each pass, so each closure keeps its own scene
                // name.
                Scenes.clicks[scene_name] = () => map.moveToScene(scene_name);
            }
        }

        static List<Sprite> icons(string kind)
        {
            return new List<Sprite> { new Sprite(kind + "_icon_0"), new Sprite(kind + "_icon_1") };
        }

        /// <summary>
        /// Level buttons Level_first onward on the map; mini games and bonus levels have an aura.
        /// </summary>
        static List<GameObject> levels(TmpMapScene map, int first, int count, bool active, bool with_aura)
        {
            List<GameObject> made = new List<GameObject>();
            for (int level = first; level < first + count; ++level)
            {
                // Integer arithmetic places a button at x = level % 1000 * 50 and y = level / 100
                // * 100. For example, level 7 sits at (350, 0), level 1002 at (100, 1000) and
                // level 201 at (10050, 200).
                GameObject level_button = Scenes.make("Level_" + level, map.map, new Vector3(level % 1000 * 50, level / 100 * 100));
                Scenes.image(level_button, "standard_icon_0");
                Button button = level_button.AddComponent<Button>();
                // The indexer replaces any action already stored under the same name, so a later
                // button with an equal name takes over the command.
                Scenes.clicks[level_button.name] = () => map.buttonClick(button);
                Scenes.hovers[level_button.name] = () => map.showBubble(button);
                if (with_aura)
                    Scenes.image(Scenes.make("aura", level_button, level_button.transform.position), "aura").gameObject.SetActive(false);
                level_button.SetActive(active);
                made.Add(level_button);
            }
            return made;
        }

        static GameObject path(string name, int level_count)
        {
            Graf graf = Scenes.make(name, null, Vector3.zero).AddComponent<Graf>();
            for (int i = 0; i < level_count * 5; ++i)
                graf.points.Add(new Vector3(i * 10, -50));
            return graf.gameObject;
        }

        static GameObject pathPoint(string road_name, GameObject map, bool active)
        {
            GameObject road = Scenes.make(road_name, map, Vector3.zero);
            road.SetActive(active);
            GameObject point = Scenes.make("point", road, Vector3.zero);
            Scenes.image(point, "path_point");
            return point;
        }

        static GameObject tutor(string name, string hint)
        {
            GameObject made = Scenes.make(name, null, Vector3.zero);
            Scenes.text(made, hint);
            made.SetActive(false);
            return made;
        }
    }
}
