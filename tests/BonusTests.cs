/*
 * Checks bonuses by unlocking them as profile properties, opening level 1 and running one frame,
 * after which the level's start has applied them to level objects, to CLevelTiming and to
 * CInGameBonus settings. Objects that a bonus must change are added after openLevel and before
 * that frame, so they exist when the start runs. The speed test instead calls
 * CInGameBonus.getBonusSpeed directly, with one bonus on at a time.
 */
using game;
using UnityEngine;
using Xunit;

namespace tests
{
    /// <summary>
    /// Speed bonuses, and the bonuses that change a level when it starts.
    /// </summary>
    public class BonusTests : LevelTest
    {
        /// <summary>
        /// Sets the profile property bonusN_ to 1 for each number, so unlock(13, 14) sets bonus13_
        /// and bonus14_.
        /// </summary>
        static void unlock(params int[] bonuses)
        {
            foreach (int bonus in bonuses)
                CProfileManager.setProperty("bonus" + bonus + "_", 1);
        }

        /// <summary>
        /// Adds the costs to the need of the object's first stage; the altar test reads the first
        /// entry back as food and the fourth as mana.
        /// </summary>
        static CUniversalObject costly(string name, string stage, int[] cost)
        {
            CUniversalObject made = levelObject(name, stage, 10);
            made.config.stages[0].Need.Resources.AddBaseResource(cost);
            return made;
        }

        [Fact]
        public void A_speed_bonus_adds_a_tenth_for_its_people_type_and_takes_a_tenth_from_its_enemy()
        {
            (int, E_PEOPLE_TYPE)[] people = { (10, E_PEOPLE_TYPE.E_ALL), (1, E_PEOPLE_TYPE.E_WIFE), (2, E_PEOPLE_TYPE.E_HERO), (3, E_PEOPLE_TYPE.E_DOG), (20, E_PEOPLE_TYPE.E_MERCENARY), (21, E_PEOPLE_TYPE.E_KNIGHT) };
            foreach ((int bonus, E_PEOPLE_TYPE type) in people)
            {
                Assert.Equal(0, CInGameBonus.getBonusSpeed(type, 2));
                unlock(bonus);
                // With a base of 2 the bonus is a tenth, 0.2, and an enemy's bonus below is -0.2;
                // precision 4 absorbs float rounding.
                Assert.Equal(0.2f, CInGameBonus.getBonusSpeed(type, 2), 4);
                // Reset so that the next pair starts from 0 and the movement check below runs with
                // bonus 10 alone.
                CProfileManager.setProperty("bonus" + bonus + "_", 0);
            }
            (int, E_ENEMY_TYPES)[] enemies = { (5, E_ENEMY_TYPES.ENEMY_SKELETON), (18, E_ENEMY_TYPES.ENEMY_MUMMY), (16, E_ENEMY_TYPES.ENEMY_SUCCUB), (17, E_ENEMY_TYPES.ENEMY_SCORPION) };
            foreach ((int bonus, E_ENEMY_TYPES type) in enemies)
            {
                Assert.Equal(0, CInGameBonus.getBonusSpeed(type, 2));
                unlock(bonus);
                Assert.Equal(-0.2f, CInGameBonus.getBonusSpeed(type, 2), 4);
                CProfileManager.setProperty("bonus" + bonus + "_", 0);
            }

            unlock(10);
            openLevel(1);
            CWorker worker = new GameObject("worker").AddComponent<CWorker>();
            Engine.RunFrame();
            worker.addTarget(find<CUniversalObject>("mill"), new Vector3(10, -2));
            Engine.Run(1);
            // After one second toward the mill, x is 2.2: a speed of 2 raised by the 0.2 of bonus
            // 10, which covers all people types, compared to two decimals.
            Assert.Equal(2.2f, worker.transform.position.x, 2);
        }

        [Fact]
        public void Work_time_bonuses_change_the_levels_objects_when_it_starts()
        {
            unlock(4, 23, 24, 25);
            openLevel(1);
            CUniversalObject chest = levelObject("old_chest", "default_stage", 20);
            CUniversalObject altar = levelObject("fire_altar", "active_stage", 10);
            Engine.RunFrame();
            // Each WorkTime is read from the current stage after the level's start has rewritten
            // it; the food field is one of the level's own objects.
            Assert.Equal(9, find<CUniversalObject>("food_field").config.getCurrentStage().WorkTime);
            Assert.Equal(10, chest.config.getCurrentStage().WorkTime);
            Assert.Equal(11, altar.config.getCurrentStage().WorkTime, 4);
            Assert.Equal(15, CLevelTiming.Instance.day_timer);
        }

        [Fact]
        public void Cost_bonuses_lower_what_altars_and_the_dragon_need()
        {
            unlock(22, 27);
            openLevel(1);
            CUniversalObject altar = costly("water_altar", "press_stage", new int[] { 30, 0, 0, 30 });
            CUniversalObject dragon = costly("feed_dragon", "active_stage", new int[] { 50, 0, 0, 0 });
            Engine.RunFrame();
            ResourceList altar_need = altar.config.getCurrentStage().Need.Resources;
            // The altar's 30 food and 30 mana fall to 20 each, and the dragon's 50 food falls to
            // 25.
            Assert.Equal(20, altar_need.getValue("food"));
            Assert.Equal(20, altar_need.getValue("mana"));
            Assert.Equal(25, dragon.config.getCurrentStage().Need.Resources.getValue("food"));
        }

        [Fact]
        public void Component_bonuses_change_towers_tents_and_production_buildings()
        {
            unlock(6, 7, 19);
            openLevel(1);
            Tower tower = levelObject("tower", "default_stage", 1).gameObject.AddComponent<Tower>();
            MilitaryTent tent = levelObject("military_tent", "default_stage", 1).gameObject.AddComponent<MilitaryTent>();
            // The radar collider and radar image are set before the frame because the bonus
            // rescales them: the radius ends at 0.65 and the image's x scale at 1.3.
            tent.radar = tent.gameObject.AddComponent<CircleCollider2D>();
            tent.radar_image = new GameObject("radar");
            Engine.RunFrame();
            Assert.Equal(0.5f, tower.fire_cooldown);
            Assert.Equal(0.65f, ((CircleCollider2D)tent.radar).radius, 4);
            Assert.Equal(1.3f, tent.radar_image.transform.localScale.x, 4);
            Assert.Equal(9, find<YankeeBuilding>("mill").work_timer, 4);
        }

        [Fact]
        public void Static_bonuses_set_the_unfreeze_and_succubus_settings()
        {
            // These settings are static and keep their values between tests, so they are zeroed
            // first and the 4 and 3 read afterwards come from this test's start.
            CInGameBonus.unfreeze_timer = 0;
            CInGameBonus.succubus_pause = 0;
            unlock(13, 14);
            openLevel(1);
            Engine.RunFrame();
            Assert.Equal(4, CInGameBonus.unfreeze_timer);
            Assert.Equal(3, CInGameBonus.succubus_pause);
        }

        [Fact]
        public void Bonuses_above_27_never_run()
        {
            // All three numbers lie above 27, and the asserts expect unbonused values:
            // unfreeze_free false, bonfire_radius 1 and the goblins' price still 100.
            unlock(300, 1100, 2600);
            openLevel(1);
            GoblinBaseController goblins = levelObject("goblin_base", "default_stage", 1).gameObject.AddComponent<GoblinBaseController>();
            goblins.freedom_price = 100;
            Engine.RunFrame();
            Assert.False(CInGameBonus.unfreeze_free);
            Assert.Equal(1, CInGameBonus.bonfire_radius);
            Assert.Equal(100, goblins.freedom_price);
        }
    }
}
