/*
 * Applies purchased bonuses, read from the player profile as "bonusN_" properties. getBonusSpeed
 * returns a speed adjustment for a unit or enemy type. enableBonuses changes the current level's
 * objects, stage costs, work times and timers, and sets the public static fields. Those statics
 * are only assigned here and never reset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace game
{
    public class CInGameBonus : MonoBehaviour
    {
        public static float succubus_pause = 0;
        public static float unfreeze_timer = 0;
        public static bool unfreeze_free = false;
        public static float bonus_day_timer = 0;

        public static float bonfire_radius = 1f;

        static bool DEBUG_MODE = false;
        /// <summary>
        /// Clears the debug flag whenever the current level number is not 0.
        /// </summary>
        void Awake()
        {
            if (GameController.Current_level_number != 0)
            {
                DEBUG_MODE = false;
            }
        }

        // Получим бонус скорости для данного типа народа
        public static float getBonusSpeed(E_PEOPLE_TYPE type, float current_speed)
        {
            // Because && binds tighter than ||, a set DEBUG_MODE grants the bonus to every type;
            // otherwise both the profile flag and the type must match.
            if (DEBUG_MODE || CProfileManager.getProperty("bonus10_") > 0 && type == E_PEOPLE_TYPE.E_ALL)
            {
                // Returns only the extra amount, a tenth of the current speed, so a speed of 2
                // gives 0.2. The first matching check returns, so at most one 10% bonus applies
                // per call.
                return current_speed * 0.1f;
            }


            if (DEBUG_MODE || CProfileManager.getProperty("bonus1_") > 0 && type == E_PEOPLE_TYPE.E_WIFE)
            {
                return current_speed * 0.1f;
            }
            if (DEBUG_MODE || CProfileManager.getProperty("bonus2_") > 0 && type == E_PEOPLE_TYPE.E_HERO)
            {
                return current_speed * 0.1f;
            }
                
            if (DEBUG_MODE || CProfileManager.getProperty("bonus3_") > 0 && type == E_PEOPLE_TYPE.E_DOG)
            {
                return current_speed * 0.1f;
            }
            if (DEBUG_MODE || CProfileManager.getProperty("bonus20_") > 0 && type == E_PEOPLE_TYPE.E_MERCENARY)
            {
                return current_speed * 0.1f;
            }
            if (DEBUG_MODE || CProfileManager.getProperty("bonus21_") > 0 && type == E_PEOPLE_TYPE.E_KNIGHT)
            {
                return current_speed * 0.1f;
            }
            

            return 0f;
        }

        public static float getBonusSpeed(E_ENEMY_TYPES type, float current_speed)
        {
            // The enemy version returns a negative tenth instead, -0.3 for a speed of 3, so adding
            // it lowers the speed.
            if (DEBUG_MODE || CProfileManager.getProperty("bonus5_") > 0 && type == E_ENEMY_TYPES.ENEMY_SKELETON)
            {
                return -current_speed * 0.1f;
            }

            if (DEBUG_MODE || CProfileManager.getProperty("bonus18_") > 0 && type == E_ENEMY_TYPES.ENEMY_MUMMY)
            {
                return -current_speed * 0.1f;
            }

            if (DEBUG_MODE || CProfileManager.getProperty("bonus16_") > 0 && type == E_ENEMY_TYPES.ENEMY_SUCCUB)
            {
                return -current_speed * 0.1f;
            }
            if (DEBUG_MODE || CProfileManager.getProperty("bonus17_") > 0 && type == E_ENEMY_TYPES.ENEMY_SCORPION)
            {
                return -current_speed * 0.1f;
            }

            return 0f;

        }

        // Включим постоянные бонусы для уровня
        public static void enableBonuses()
        {


            // Builds the keys "bonus1_" to "bonus27_" and applies each owned one. The changes are
            // made in place on live objects and stage configs, so every further call stacks them
            // again.
            for (int i = 1; i <= 27; ++i)
            {
                if (DEBUG_MODE || CProfileManager.getProperty("bonus" + i + "_") > 0)
                {
                    switch (i)
                    {
                        case 4:
                            CLevelController.Instance.getUniObjects("food_field").ForEach(x => x.reduceWorkTime(1));
                            break;
                        case 22:
                            CLevelController.Instance.getUniObjects("_altar", true).ForEach(x => { 
                                // Altars without a press stage are skipped; the same null check
                                // guards every stage lookup in these cases.
                                if (x.config.getStageByName("press_stage") != null)
                                {
                                    
                                    // Adds a four-slot offset to the stage's base resource need:
                                    // this bonus uses the last slot, and the feed and altar
                                    // changes under 27 use the first.
                                    x.config.getStageByName("press_stage").Need.Resources.AddBaseResource(new int[] { 0, 0, 0, -10 });
                                }
                            });
                            break;
                        case 27:
                            // Add -25 bonus
                            CUniversalObject tmp_object = CLevelController.Instance.getUniObject("feed_dragon");
                            // Levels without a feed_dragon object skip this part.
                            if (tmp_object)
                            {
                                tmp_object.config.getStageByName("active_stage").Need.Resources.AddBaseResource(new int[] { -25, 0, 0, 0});
                            }

                            CLevelController.Instance.getUniObjects("_altar", true).ForEach(x =>
                            {
                                if (x.config.getStageByName("press_stage") != null)
                                {
                                    x.config.getStageByName("press_stage").Need.Resources.AddBaseResource(new int[] { -10, 0, 0, 0 });
                                }
                            });
                            break;
                        case 23:
                            CLevelController.Instance.getUniObjects("chest", true).ForEach(x =>
                                 {
                                     if (x.config.getStageByName("default_stage") != null)
                                     {
                                         // The chest's default stage work time is halved, so 10
                                         // becomes 5.
                                         x.config.getStageByName("default_stage").WorkTime /= 2;
                                     }
                                 });
                            break;
                        case 24:
                            CLevelTiming.Instance.addDayNightTimers(15, 0);
                            break;
                        case 26:
                            CLevelTiming.Instance.addGoldTimer(10);
                            break;
                        case 300:
                            unfreeze_free = true;
                            break;
                        case 25:
                            CLevelController.Instance.getUniObjects("_altar", true).ForEach(x =>
                                 {
                                     if (x.config.getStageByName("active_stage") != null)
                                     {
                                         // Passes minus a tenth of the active stage's work time to
                                         // reduceWorkTime for that stage, so WorkTime 20 passes
                                         // -2.
                                         x.reduceWorkTime((-1) * (x.config.getStageByName("active_stage").WorkTime * 0.1f), "active_stage");
                                     }
                                 });
                            break;
                        case 600:
                            updateEnemyCD("Skeleton", 0.1f);
                            break;
                        case 6:
                            // Each tower's fire cooldown is halved, so 4 becomes 2; every tower
                            // must carry a Tower component.
                            CLevelController.Instance.getUniObjects("tower").ForEach(x => x.GetComponent<Tower>().fire_cooldown *= 0.5f);
                            break;
                        case 1000:
                            CLevelController.Instance.getUniObjects("unicorn_food", true).ForEach(x => 
                            {
                                if (x.config.getStageByName("stage1") != null)
                                {
                                    
                                    x.config.getStageByName("stage1").Need.Resources.AddBaseResource(new int[] { -x.config.getStageByName("stage1").Need.Resources.getValue("food")/2, 0, 0, 0 });
                                }
                            });
                            break;
                        case 1100:
                            bonfire_radius = 1.3f;
                            break;
                        case 19:
                            List<CUniversalObject> tmp_objects = CLevelController.Instance.getUniObjects("military_tent");
                            foreach(CUniversalObject obj in tmp_objects)
                            {
                                // The radar collider's radius and its image both grow by 30%, so a
                                // radius of 2 becomes 2.6.
                                CircleCollider2D col = obj.GetComponent<MilitaryTent>().radar as CircleCollider2D;
                                col.radius += col.radius * 0.3f;
                                obj.GetComponent<MilitaryTent>().radar_image.transform.localScale *= 1.3f;
                            }
                            break;
                        case 13:
                            unfreeze_timer = 4;
                            break;
                        case 14:
                            succubus_pause = 3;
                            break;
                        case 7: 
                            // Cases 7, 8, 9 and 11 each cut one building's work timer to 90%, so
                            // 10 becomes 9.
                            updateBuildingTimer("mill", 0.9f);
                            break;
                        case 9:
                            updateBuildingTimer("lumbercamp", 0.9f);
                            break;
                        case 11:
                            updateBuildingTimer("druid_temple", 0.9f);
                            break;
                        case 8:
                            updateBuildingTimer("factory", 0.9f);
                            break;
                        case 12:
                            CLevelController.Instance.getUniObjects("trap", true).ForEach(x =>
                            {
                                if (x.config.getStageByName("active_stage") != null)
                                {
                                    // The trap's active stage gets -10 in its first and last
                                    // resource slots.
                                    x.config.getStageByName("active_stage").Need.Resources.AddBaseResource(new int[] { -10, 0, 0, -10 });
                                }
                            });

                            break;
                        case 2600:
                            CUniversalObject tmp_base = CLevelController.Instance.getUniObject("goblin_base");
                            if (tmp_base)
                            {
                                tmp_base.GetComponent<GoblinBaseController>().freedom_price *= 0.5f;
                            }
                            break;
                        case 15:
                           CLevelController.Instance.getUniObjects("_altar", true).ForEach(x =>
                            {
                                if (x.config.getStageByName("default_stage") != null)
                                {
                                    // The same tenth-of-work-time call as the active-stage altar
                                    // bonus, applied here to the default stage.
                                    x.reduceWorkTime((-1) * (x.config.getStageByName("default_stage").WorkTime * 0.1f), "default_stage");
                                }
                            });
                            break;
                    }
                }


            }
        }

        private static void updateEnemyCD(string enemy_name, float ratio)
        {
            // Does nothing when no enemy controller exists.
            if (CEnemyController.Instance)
            {
                foreach (EnemyBase cur_enemy in CEnemyController.Instance.enemies_base)
                {
                    // Matches by substring, so every enemy base whose prefab name contains
                    // enemy_name is changed.
                    if (cur_enemy.enemyPrefrab.name.Contains(enemy_name))
                    {
                        // Grows the timer by ratio of itself, so 10 with ratio 0.1 becomes 11.
                        cur_enemy.Timer += cur_enemy.Timer * ratio;
                    }
                }
            }
        }

        private static void updateBuildingTimer(string build_name, float ratio)
        {
            // Only the single object getUniObject returns is changed, and it must carry a
            // YankeeBuilding component.
            CUniversalObject tmp_uni = CLevelController.Instance.getUniObject(build_name);
            if (tmp_uni)
            {
                tmp_uni.GetComponent<YankeeBuilding>().work_timer *= ratio;
            }
        }
    }
}
