/*
 * Plays levels and checks what completion writes into the profile: awards, medals, best totals and
 * times, and the saved file. complete opens a level, runs one frame to start it, adds food and
 * fire, lets the given seconds pass and calls setLevelComplete. Profile values build up across the
 * complete calls in one test, which the award sums, best values and replay streak rely on. Awards
 * are saved only after saveProfile, while medals are stored either way.
 */
using System.IO;
using game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace tests
{
    /// <summary>
    /// Awards, developer keys, level settings and the level's completion.
    /// </summary>
    public class LevelTests : LevelTest
    {
        static int property(string name)
        {
            return CProfileManager.getProperty(name);
        }

        /// <summary>
        /// A gold_time above 0 adds a levels config with two equal gold times, so that level 1 and
        /// level 2 both find one.
        /// </summary>
        static void complete(int level, float seconds, int food, int fire = 0, float gold_time = 0)
        {
            openLevel(level);
            if (gold_time > 0)
                new GameObject("levels").AddComponent<CLevelsConfig>().gold_times.AddRange(new float[] { gold_time, gold_time });
            // The level starts on this frame, before resources are added; seconds then sets the
            // completion time that medals and best times use.
            Engine.RunFrame();
            CLevelController.Instance.AddResource(new ResourceList(new Sprite("food"), food));
            CLevelController.Instance.AddResource(new ResourceList(new Sprite("fire"), fire));
            Engine.Run(seconds);
            CLevelController.Instance.setLevelComplete();
        }

        [Fact]
        public void Completing_a_level_saves_its_awards_into_the_profile()
        {
            CProfileManager.saveProfile();
            openLevel(1);
            Engine.RunFrame();
            // Progress on an award name that does not exist must not stop the awards below from
            // being saved.
            CInGameAwards.Instance.addProgress("no_such_award", 5);
            CLevelController.Instance.AddResource(new ResourceList(new Sprite("food"), 40));
            CLevelController.Instance.setLevelComplete();

            Assert.Equal(1, property("award30_"));
            Assert.Equal(1, property("award1_"));
            Assert.Equal(1, property("award2_"));
            Assert.Equal(1, property("award24_"));
            Assert.Equal(40, property("award14_"));
            Assert.Equal(1, property("award25_"));
            Assert.Equal(1, property("last_competed_level"));
        }

        [Fact]
        public void Awards_count_medals_up_to_level_50_and_only_the_extra_levels_award_above()
        {
            CProfileManager.saveProfile();
            // Level 51 played twice still gives award26_ 1 and no award2_, which level 50 then
            // sets to 1.
            complete(51, 1, 10);
            complete(51, 1, 10);
            Assert.Equal(1, property("award26_"));
            Assert.Equal(0, property("award2_"));
            complete(50, 1, 10);
            Assert.Equal(1, property("award26_"));
            Assert.Equal(1, property("award2_"));
        }

        [Fact]
        public void Single_level_awards_keep_the_best_value_and_the_others_add_up()
        {
            CProfileManager.saveProfile();
            complete(2, 1, 40, 5);
            complete(2, 1, 30, 3);
            // Level 2 with food 40, then 30, keeps 40, while fire 5 and fire 3 add up to 8.
            Assert.Equal(40, property("award14_"));
            Assert.Equal(8, property("award17_"));
        }

        [Fact]
        public void The_replay_streak_grows_on_better_replays_stops_at_3_and_ends_on_a_worse_one()
        {
            CProfileManager.saveProfile();
            complete(3, 2, 10);
            complete(3, 2, 20);
            // The values read are 2 after totals of 10, then 20, on level 3, and 0 after a slower
            // run with 5 food. Then 1 after a better level 3 run and a first level 4 run, and 3
            // after 40 and 50 on level 4, which the final worse run leaves at 3.
            Assert.Equal(2, property("award25_"));
            complete(3, 3, 5);
            Assert.Equal(0, property("award25_"));
            complete(3, 2, 30);
            complete(4, 2, 30);
            Assert.Equal(1, property("award25_"));
            complete(4, 2, 40);
            complete(4, 2, 50);
            complete(4, 3, 5);
            Assert.Equal(3, property("award25_"));
        }

        [Fact]
        public void No_awards_are_saved_without_a_profile()
        {
            complete(1, 1, 40);
            Assert.Equal(0, property("award30_"));
            Assert.Equal(0, property("award2_"));
            // Without a profile the awards read 0, but the gold medal, 3, is still stored.
            Assert.Equal(3, property("level1_medal"));
        }

        [Fact]
        public void Developer_keys_add_resources_change_the_speed_and_complete_the_level()
        {
            openLevel(1);
            Engine.RunFrame();
            // The list is read once and checked after the keys, so the keys must change this same
            // object in place.
            ResourceList resources = CLevelController.Instance.resources;
            Engine.ReleaseKey(KeyCode.Alpha1);
            Engine.ReleaseKey(KeyCode.Alpha4);
            Engine.RunFrame();
            // Food starts at 100, as the next test shows when the key has no effect, so Alpha1
            // adds 50; Alpha4 gives the 50 mana.
            Assert.Equal(150, resources.getValue("food"));
            Assert.Equal(50, resources.getValue("mana"));

            Engine.ReleaseKey(KeyCode.KeypadPlus);
            Engine.RunFrame();
            Assert.Equal(2, Time.timeScale);
            Engine.ReleaseKey(KeyCode.KeypadMinus);
            Engine.RunFrame();
            Assert.Equal(1, Time.timeScale);

            Engine.ReleaseKey(KeyCode.Return);
            Engine.RunFrame();
            Assert.Equal(3, property("level1_medal"));
        }

        [Fact]
        public void The_developer_keys_are_removed_with_a_levels_config_unless_cheats_are_on()
        {
            openLevel(1);
            new GameObject("levels").AddComponent<CLevelsConfig>();
            Engine.RunFrame();
            // A levels config removes the CLevelCheats on Level, so Alpha1 then leaves food at
            // 100; with isGamePlayCheats set, it stays.
            Assert.Null(find<CLevelCheats>("Level"));
            Engine.ReleaseKey(KeyCode.Alpha1);
            Engine.RunFrame();
            Assert.Equal(100, CLevelController.Instance.resources.getValue("food"));

            GameController.isGamePlayCheats = true;
            openLevel(1);
            new GameObject("levels").AddComponent<CLevelsConfig>();
            Engine.RunFrame();
            Assert.NotNull(find<CLevelCheats>("Level"));
        }

        [Fact]
        public void The_config_enabled_last_is_the_instance_and_gold_time_comes_from_the_levels_config()
        {
            openLevel(2);
            CLevelConfig last = new GameObject("other").AddComponent<CLevelConfig>();
            Assert.Same(last, CLevelConfig.Instance);
            // Without a levels config Gold_time is 550; once one is added, level 2 reads its
            // second entry, 200, with no frame in between.
            Assert.Equal(550, last.Gold_time);
            new GameObject("levels").AddComponent<CLevelsConfig>().gold_times.AddRange(new float[] { 100, 200 });
            Assert.Equal(200, last.Gold_time);
        }

        [Fact]
        public void Completion_keeps_medal_best_total_and_time_unlocks_the_next_level_and_the_map_shows_it()
        {
            complete(5, 2, 40);
            Assert.Equal(3, property("level5_medal"));
            Assert.Equal(40, property("level5_best_total"));
            Assert.Equal(2, property("level5_best_time"));
            // Level 6 reads -1 after level 5 is completed, and the saved file holds the values as
            // key=value text.
            Assert.Equal(-1, property("level6_medal"));
            Assert.Contains("level5_medal=3", File.ReadAllText(Path.Combine(Application.persistentDataPath, "profile.txt")));

            CProfileManager.setProperty("level1_medal", 1);
            Engine.Clear();
            // After the engine is cleared, the map scene is built; Level_5 shows the gold icon and
            // the finger stands on Level_6.
            example.Scenes.build("Map");
            Engine.RunFrame();
            Assert.Equal("gold_icon_0", example.Scenes.find("Level_5").GetComponent<Image>().sprite.name);
            Assert.Equal(example.Scenes.find("Level_6").transform.position, example.Scenes.find("finger").transform.position);
        }

        [Fact]
        public void The_medal_is_gold_within_the_gold_time_silver_within_twice_and_else_bronze_and_the_best_kept()
        {
            // With a gold time of 1, 1.5 seconds is within twice that, so silver, 2. 2.5 is beyond
            // it, so the run's medal is bronze, 1, but the stored 2 stays; 0.9 gives gold, 3.
            complete(1, 1.5f, 10, 0, 1);
            Assert.Equal(2, property("level1_medal"));
            complete(1, 2.5f, 10, 0, 1);
            Assert.Equal(1, CLevelTiming.Instance.medal);
            Assert.Equal(2, property("level1_medal"));
            complete(1, 0.9f, 10, 0, 1);
            Assert.Equal(3, property("level1_medal"));

        }
    }
}
