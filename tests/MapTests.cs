/*
 * Drives the map scene end to end. open writes medal values into the profile, rebuilds the Map
 * scene and runs one frame; each test then reads scene objects through the lookup helpers and
 * steps engine time to watch animations. Profile values persist across reopenings within a test,
 * so later open or won calls add to earlier medals. Clicks and hovers go through the handler
 * tables the example registers, and scene loads are checked through the engine's pending scene
 * request.
 */
using game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace tests
{
    /// <summary>
    /// The map scene that the example builds, run by TmpMapScene.
    /// </summary>
    public class MapTests : EngineTest
    {
        /// <summary>
        /// Set by open; the helpers below read through it, so they work only after the first open.
        /// </summary>
        TmpMapScene map;

        /// <summary>
        /// Sets the medals, given as level and medal pairs, then opens the map for a frame.
        /// </summary>
        void open(params int[] medals)
        {
            // Arguments come in level and medal pairs: open(1, 3, 2, -1) gives level 1 medal 3 and
            // level 2 medal -1. An odd count throws IndexOutOfRangeException on the last pair.
            for (int i = 0; i < medals.Length; i += 2)
                CProfileManager.setProperty("level" + medals[i] + "_medal", medals[i + 1]);
            Engine.Clear();
            example.Scenes.build("Map");
            // One frame lets the new scene lay itself out; animations beyond that need Engine.Run.
            Engine.RunFrame();
            map = example.Scenes.map_scene;
        }

        /// <summary>
        /// Gives medal 1, shown as bronze, to every level from first to last inclusive.
        /// </summary>
        void won(int first, int last)
        {
            for (int level = first; level <= last; ++level)
                CProfileManager.setProperty("level" + level + "_medal", 1);
        }

        GameObject child(string name)
        {
            return CommonIncludes.getChildGameObject(map.map, name);
        }

        GameObject level(int number)
        {
            return child("Level_" + number);
        }

        string bubble()
        {
            // Counts inactive children, so the text is found even while part of the bubble is
            // hidden.
            return map.bubble.GetComponentInChildren<Text>(true).text;
        }

        Vector3 finger()
        {
            return map.finger.transform.position;
        }

        static void click(string name)
        {
            // Calls the handler registered under that name directly, not through the button
            // object.
            example.Scenes.clicks[name]();
        }

        static string text(GameObject shown)
        {
            return shown.GetComponent<Text>().text;
        }

        GameObject pathPoint(int index)
        {
            // Path points are the children of the standard-set template's parent, taken by
            // position; collection points sit under point_template_CE's parent.
            return map.point_template_SE.transform.parent.GetChild(index).gameObject;
        }

        [Fact]
        public void A_fresh_map_unlocks_the_first_levels_and_shows_the_first_as_current()
        {
            CSoundManager.sound_volume = 0.5f;
            open();
            // The volume is raised again before the checks, so a 0.5 on the map's AudioSource
            // shows the map took the volume while it was being built.
            CSoundManager.sound_volume = 1;
            Assert.True(CProfileManager.isExist());
            Assert.Equal(-1, CProfileManager.getProperty("level51_medal"));
            Assert.Equal("standard_icon_0", level(1).GetComponent<Image>().sprite.name);
            Assert.False(level(2).activeSelf);
            // Standard levels count out of 50 and collection levels out of 20; the third counter
            // has a space after the slash.
            Assert.Equal("0/50", text(map.complete_se_text));
            Assert.Equal("0/20", text(map.complete_ce_text));
            Assert.Equal("0/ 20", map.anh_count_text.text);
            Assert.Equal(level(1).transform.position, finger());
            Assert.Equal(map.map_positions[0], map.map.GetComponent<RectTransform>().anchoredPosition);
            Assert.False(pathPoint(0).activeSelf);
            Assert.False(child("SwitchLevels").activeSelf);
            Assert.Equal(0.5f, map.GetComponent<AudioSource>().volume);
        }

        [Fact]
        public void Icons_follow_the_medals_and_locked_levels_show_only_with_map_cheats()
        {
            // Levels 1 to 3 get medals 3, 2 and 1, level 4 has -1 (unlocked without a medal),
            // level 5 none and level 6 medal 3, so the loop expects gold, silver, bronze, then the
            // plain icon.
            open(1, 3, 2, 2, 3, 1, 4, -1, 6, 3);
            string[] icons = { "gold_icon_0", "silver_icon_0", "bronze_icon_0", "standard_icon_0" };
            for (int i = 0; i < icons.Length; ++i)
                Assert.Equal(icons[i], level(i + 1).GetComponent<Image>().sprite.name);
            // Level 6 uses a variant ending in 1, while level 5 stays hidden and the finger marks
            // level 4.
            Assert.Equal("gold_icon_1", level(6).GetComponent<Image>().sprite.name);
            Assert.False(level(5).activeSelf);
            Assert.Equal(level(4).transform.position, finger());

            // The base test constructor resets this flag for every test.
            GameController.isMapCheats = true;
            open();
            Assert.True(level(5).activeSelf);
            Assert.Equal("standard_icon_1", level(7).GetComponent<Image>().sprite.name);
            Assert.True(child("SwitchLevels").activeSelf);
        }

        [Fact]
        public void Finished_counts_of_both_sets_and_the_collection_tutor_once_the_last_level_is_won()
        {
            won(1, 20);
            won(51, 52);
            // Levels 21 and 53 carry -1, which does not count, so the counters read 20 and 2.
            open(21, -1, 53, -1);
            Assert.Equal("20/50", text(map.complete_se_text));
            Assert.Equal("2/20", text(map.complete_ce_text));
            Assert.False(map.collect_levels_tutor.activeSelf);

            // With all 70 levels won, the collection tutor shows with the finger on it, and the
            // next open hides it again.
            won(1, 70);
            open();
            Assert.Equal("50/50", text(map.complete_se_text));
            Assert.Equal("20/20", text(map.complete_ce_text));
            Assert.True(map.collect_levels_tutor.activeSelf);
            Assert.Equal(map.collect_levels_tutor.transform.position, finger());
            Assert.True(child("SwitchLevels").activeSelf);
            open();
            Assert.False(map.collect_levels_tutor.activeSelf);
        }

        [Fact]
        public void A_levels_first_visit_draws_its_path_then_grows_its_button_once()
        {
            // Level 2 was just unlocked after level 1, so this first visit starts with its button
            // at scale 0 and the finger transparent.
            open(1, 3, 2, -1);
            Assert.Equal(0, level(2).transform.localScale.x);
            Assert.Equal(0, map.finger.GetComponentInChildren<Image>(true).color.a);
            // At 0.3 s the path has reached point 1 but not point 5; by 1.8 s it stops at point 5.
            Engine.Run(0.3f);
            Assert.True(pathPoint(1).activeSelf);
            Assert.False(pathPoint(5).activeSelf);
            Engine.Run(1.5f);
            Assert.True(pathPoint(5).activeSelf);
            Assert.False(pathPoint(6).activeSelf);
            Assert.Equal(1, level(2).transform.localScale.x);
            Assert.Equal(1, map.finger.GetComponentInChildren<Image>(true).color.a);
            Assert.True(map.GetComponent<AudioSource>().isPlaying);

            // Reopening with the same profile shows the button at full size at once: the reveal
            // runs once.
            open();
            Assert.Equal(1, level(2).transform.localScale.x);

            open(51, 1, 52, -1);
            click("SwitchButton");
            Engine.Run(1.5f);
            Assert.True(map.point_template_CE.transform.parent.GetChild(5).gameObject.activeSelf);
        }

        [Fact]
        public void An_unlocked_mini_game_and_bonus_level_get_their_aura_and_tutor_once()
        {
            // Winning levels 6 and 4 shows mini game 101 and bonus level 201 with their first
            // child active and a tutor placed on each, while bonus 202 stays hidden.
            open(6, 1, 4, 1);
            Assert.True(level(101).transform.GetChild(0).gameObject.activeSelf);
            Assert.True(map.minigame_tutor.activeSelf);
            Assert.Equal(level(101).transform.position, map.minigame_tutor.transform.position);
            Assert.True(level(201).transform.GetChild(0).gameObject.activeSelf);
            Assert.Equal(level(201).transform.position, map.bonus_lvl_tutor.transform.position);
            Assert.False(level(202).activeSelf);

            // A best total for level 201 turns its first child off; the minigame tutor does not
            // come back.
            CProfileManager.setProperty("level201_best_total", 10);
            open();
            Assert.False(map.minigame_tutor.activeSelf);
            Assert.True(level(101).activeSelf);
            Assert.False(level(201).transform.GetChild(0).gameObject.activeSelf);
        }

        [Fact]
        public void Each_mini_game_shows_only_once_its_level_has_a_medal()
        {
            int[] minis = { 101, 102, 103, 104, 1001, 1002, 1003, 1004 };
            int[] thresholds = { 6, 18, 30, 42, 12, 24, 36, 48 };
            for (int i = 0; i < minis.Length; ++i)
            {
                // Profile values persist, so each round resets the previous threshold level to 0,
                // which counts as not won; for i = 1, level 18 gets 1 and level 6 gets 0, leaving
                // only 102 shown.
                open(thresholds[i], 1, i > 0 ? thresholds[i - 1] : 1, 0);
                for (int j = 0; j < minis.Length; ++j)
                    Assert.Equal(i == j, level(minis[j]).activeSelf);
            }
        }

        [Fact]
        public void A_first_click_selects_a_level_and_a_second_plays_it_after_a_due_cartoon()
        {
            open();
            // On a fresh map level 1 is already selected, so one click plays it and the request is
            // Cartoon_Intro.
            click("Level_1");
            Assert.Equal("Cartoon_Intro", Engine.TakeSceneRequest());
            open(1, 3, 2, 3, 3, -1);
            // The first click only selects the level and moves the finger; no scene is requested
            // until the second.
            click("Level_2");
            Assert.Equal(level(2).transform.position, finger());
            Assert.Null(Engine.TakeSceneRequest());
            click("Level_2");
            Assert.Equal("Level_2", Engine.TakeSceneRequest());
            Assert.Equal(2, GameController.Current_level_number);
        }

        [Fact]
        public void Play_loads_icon_scenes_above_1000_and_races_above_100()
        {
            // The scene index is the level number less 1000 or less 100: 1003 gives IconsScene_3
            // and 104 gives MG_Race_4.
            string[,] plays = { { "1003", "IconsScene_3" }, { "104", "MG_Race_4" } };
            for (int i = 0; i < plays.GetLength(0); ++i)
            {
                // open(1, 3) leaves these buttons hidden, so the two clicks reach them only
                // through the handler table.
                open(1, 3);
                click("Level_" + plays[i, 0]);
                click("Level_" + plays[i, 0]);
                Assert.Equal(plays[i, 1], Engine.TakeSceneRequest());
                Assert.Equal(int.Parse(plays[i, 0]), GameController.Current_level_number);
            }
        }

        [Fact]
        public void The_switch_fades_the_panel_and_shows_the_other_set_halfway()
        {
            open();
            click("SwitchButton");
            Assert.True(map.dark_panel.gameObject.activeSelf);
            // At 0.25 s the panel is about half faded in and the standard set still shows; by 0.55
            // s the collection set has replaced it.
            Engine.Run(0.25f);
            Assert.InRange(map.dark_panel.color.a, 0.4f, 0.6f);
            Assert.True(level(1).activeSelf);
            Engine.Run(0.3f);
            Assert.False(level(1).activeSelf);
            Assert.True(level(51).activeSelf);
            Assert.False(level(52).activeSelf);
            Assert.True(map.point_template_CE.transform.parent.gameObject.activeSelf);
            Assert.True(map.complete_ce_text.activeSelf);
            Assert.False(map.complete_se_text.activeSelf);
            Assert.Equal(map.map_positions[3], map.map.GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(level(51).transform.position, finger());
            Engine.Run(0.5f);
            Assert.False(map.dark_panel.gameObject.activeSelf);

            click("SwitchButton");
            // Switching back restores the standard set as on a fresh map.
            Engine.Run(1.1f);
            Assert.True(level(1).activeSelf);
            Assert.False(level(2).activeSelf);
            Assert.False(level(51).activeSelf);
        }

        [Fact]
        public void The_bubble_names_the_other_set_or_the_level_and_its_puzzle_piece()
        {
            open();
            example.Scenes.hovers["SwitchButton"]();
            Assert.True(map.bubble.activeSelf);
            Assert.Equal("Collection levels", bubble());
            example.Scenes.hovers["Level_3"]();
            Assert.Equal("Level 3\nThe puzzle piece is hidden here", bubble());
            Assert.Equal(level(3).transform.position, map.bubble.transform.position);
            // Hovers read the profile each time, so this takes effect without reopening.
            CProfileManager.setProperty("puzzle_part3", 1);
            example.Scenes.hovers["Level_3"]();
            Assert.Equal("Level 3\nThe puzzle piece is found", bubble());
            example.Scenes.hovers["Level_2"]();
            Assert.Equal("Level 2", bubble());
            map.hideBubble();
            Assert.False(map.bubble.activeSelf);
        }

        [Fact]
        public void Hover_zones_and_dragging_pan_the_map_within_its_borders()
        {
            won(1, 5);
            open(6, -1);
            RectTransform rect = map.map.GetComponent<RectTransform>();
            // With level 6 current, one second in zone 0 moves x to about -1198; leaving the zone
            // freezes it, and ten more seconds stop it at -888.9. Zone 3 likewise stops y at about
            // 1500.
            map.mouseOverHoverZone(0);
            Engine.Run(1);
            float shifted = rect.anchoredPosition.x;
            Assert.InRange(shifted, -1200, -1196);
            map.mouseExitHoverZone(0);
            Engine.Run(1);
            Assert.Equal(shifted, rect.anchoredPosition.x);
            map.mouseOverHoverZone(0);
            Engine.Run(10);
            Assert.InRange(rect.anchoredPosition.x, -888.9f, -886);
            map.mouseOverHoverZone(3);
            Engine.Run(10);
            Assert.InRange(rect.anchoredPosition.y, 1500, 1503);

            // A drag while the pointer is held moves the map about 100 units down in both x and y.
            map.pointerDown();
            map.mouseOverHoverZone(1);
            Engine.SetMousePosition(new Vector3(-128, -72));
            Engine.RunFrame();
            map.pointerUp();
            Assert.InRange(rect.anchoredPosition.x, -988.9f, -986);
            Assert.InRange(rect.anchoredPosition.y, 1400, 1403);

            // A new screen width puts the map back on the second preset position on the next
            // frame.
            Camera.main.pixelWidth = 1000;
            Engine.RunFrame();
            Assert.Equal(map.map_positions[1], rect.anchoredPosition);
        }

        [Fact]
        public void Dragging_stops_at_each_border()
        {
            open();
            RectTransform rect = map.map.GetComponent<RectTransform>();
            // The ±5000 drags overshoot, so x stops at -888.9 or 888.9 - 3000 (-2111.1) and y at
            // 1500 or 500; the checks use 0 decimal places.
            float[,] drags = { { 5000, 5000, -888.9f, 1500 }, { -5000, -5000, 888.9f - 3000, 500 } };
            for (int i = 0; i < 2; ++i)
            {
                map.pointerDown();
                // Each drag is an offset from the current mouse position, so the second one starts
                // where the first ended.
                Engine.SetMousePosition(Input.mousePosition + new Vector3(drags[i, 0], drags[i, 1]));
                Engine.RunFrame();
                map.pointerUp();
                Assert.Equal(drags[i, 2], rect.anchoredPosition.x, 0);
                Assert.Equal(drags[i, 3], rect.anchoredPosition.y, 0);
            }
        }

        [Fact]
        public void A_scene_button_plays_the_click_and_loads_its_scene()
        {
            open();
            click("MainMenu");
            // The click sound plays on the sound manager's AudioSource, not on the map's.
            AudioSource sound = CSoundManager.Instance.GetComponent<AudioSource>();
            Assert.Equal("click", sound.clip.name);
            Assert.True(sound.isPlaying);
            Assert.Equal("MainMenu", Engine.TakeSceneRequest());
        }
    }
}
