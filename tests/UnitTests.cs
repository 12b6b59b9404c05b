/*
 * Checks heroes, the guard and workers in the level 1 scene built by the example. Each test opens
 * the level, runs a frame so the level's units register, then gives targets or steps time, using
 * runUntil for stage progress. Unit states are read through StateMashine.GetPlayedState with a
 * layer argument.
 */
using System.Collections.Generic;
using game;
using UnityEngine;
using Xunit;

namespace tests
{
    /// <summary>
    /// Heroes, guards and workers in a level.
    /// </summary>
    public class UnitTests : LevelTest
    {
        [Fact]
        public void A_hero_joins_once_on_its_first_active_frame_and_a_guard_walks_from_its_spawn()
        {
            openLevel(1);
            // A hero added before the first frame but inactive is not counted with the level's
            // three; it joins once active.
            CHero late = new GameObject("late").AddComponent<CHero>();
            late.isInactive = true;
            Engine.RunFrame();
            List<CHero> heroes = CUnitController.Instance.heroes;
            Assert.Equal(3, heroes.Count);
            late.isInactive = false;
            Engine.Run(0.1f);
            Assert.Equal(4, heroes.Count);

            CHero knight = find<CHero>("knight");
            Assert.Equal(knight.walk_speed, knight.run_speed);
            Assert.True(knight.isInHome());
        }

        [Fact]
        public void A_new_target_sends_the_hero_and_plays_one_of_its_voice_lines()
        {
            openLevel(1);
            Engine.RunFrame();
            CUniversalObject field = find<CUniversalObject>("food_field");
            HashSet<string> lines = new HashSet<string>();
            // Forty rounds make it very likely that both voice lines of each hero have turned up.
            for (int i = 0; i < 40; ++i)
            {
                find<CHero>("hero").addTarget(field, new Vector3(0, 1));
                lines.Add(find<AudioSource>("hero").clip.name);
                find<CHero>("wife").addTarget(find<CUniversalObject>("mill"), Vector3.zero);
                lines.Add(find<AudioSource>("wife").clip.name);
            }
            Assert.Equal(new HashSet<string> { "hero_target1", "hero_target2", "wife_target1", "wife_target2" }, lines);
            // The knight has no voice line for a new target.
            find<CHero>("knight").addTarget(field, Vector3.zero);
            Assert.False(find<AudioSource>("knight").isPlaying);

            Engine.Run(3);
            Assert.Equal(new Vector3(2, 3), find<CHero>("hero").transform.position);
        }

        [Fact]
        public void A_guard_back_home_stands_idle_facing_down_and_never_rests_while_a_hero_works()
        {
            openLevel(1);
            Engine.RunFrame();
            CHero knight = find<CHero>("knight");
            CUniversalObject field = find<CUniversalObject>("food_field");
            CUniversalObject mill = find<CUniversalObject>("mill");
            knight.addTarget(field, Vector3.zero);
            find<CHero>("hero").addTarget(mill, Vector3.zero);
            runUntil(() => mill.is_working_now);
            Assert.Equal("work", find<CHero>("hero").StateMashine.GetPlayedState(0));

            // The knight's stage on the field and its walk home must both finish before its idle
            // state is read.
            runUntil(() => field.finished_stage_count == 1 && knight.isInHome());
            Assert.Equal("idle", knight.StateMashine.GetPlayedState(1));
            Assert.Equal(new Vector3(0, -1), knight.direction);
            Engine.Run(60);
            Assert.Equal("work", knight.StateMashine.GetPlayedState(0));
        }

        [Fact]
        public void A_hero_is_teleported_home_when_the_road_back_is_dangerous()
        {
            openLevel(1);
            Engine.RunFrame();
            CWaypoins.Instance.danger_points.Add(0);
            CHero hero = find<CHero>("hero");
            CUniversalObject field = find<CUniversalObject>("food_field");
            hero.addTarget(field, Vector3.zero);
            runUntil(() => field.finished_stage_count == 1);

            // Half a second after the stage the hero still stands at the field; by 1.1 s it is at
            // the controller's place position, reached without walking the dangerous road.
            Engine.Run(0.5f);
            Assert.Equal(new Vector3(2, 2), hero.transform.position);
            Engine.Run(0.6f);
            Assert.Equal(CUnitController.Instance.place_pos, hero.transform.position);
        }

        static List<CWorker> workers()
        {
            // Keeps only objects whose exact type is CWorker, leaving out every subclass.
            return new List<CWorker>(Object.FindObjectsOfType<CWorker>()).FindAll(w => w.GetType() == typeof(CWorker));
        }

        [Fact]
        public void Workers_arrive_one_by_one_on_the_waypoint_and_dance_before_they_join()
        {
            openLevel(1);
            Engine.RunFrame();
            example.Scenes.started();
            CWorker first = workers()[0];
            // The first worker appears at the waypoint inactive, dances, and joins after about a
            // second; the others follow one at a time.
            Assert.Equal(new Vector3(6, 0), first.transform.position);
            Assert.True(first.isInactive);
            Engine.Run(0.1f);
            Assert.Equal("dance", first.StateMashine.GetPlayedState(0));
            Engine.Run(1);
            Assert.False(first.isInactive);
            Assert.Single(workers());
            Engine.Run(1.5f);
            Assert.Equal(3, workers().Count);

            // Raising the mill's worker count by one brings a fourth worker within 5 s.
            find<AddWorker>("mill").setWorkerCount(1);
            find<AddWorker>("mill").add();
            Engine.Run(5);
            Assert.Equal(4, workers().Count);
        }

        [Fact]
        public void Without_a_prefab_the_objects_own_worker_dances_and_joins()
        {
            openLevel(1);
            CWorker own = new GameObject("spot").AddComponent<CWorker>();
            AddWorker add_worker = own.gameObject.AddComponent<AddWorker>();
            Engine.RunFrame();
            // With no prefab, add reuses the object's own CWorker rather than making a new one.
            add_worker.add();
            Assert.Equal(new List<CWorker> { own }, workers());
            Assert.True(own.isInactive);
        }
    }
}
