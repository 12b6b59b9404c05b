/*
 * Gathers award progress during a level and writes it to the player profile when the level ends.
 * Medal changes, level resource totals and level-specific checks are summed in memory through
 * addProgress. saveResults then either adds each sum to the stored value or keeps the larger of
 * the two. It also sets one-off flags for finishing certain levels and keeps a streak counter for
 * replays that beat the previous result. The medal read in OnEnable must be the one from before
 * the level is finished, because the medal checks compare against it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace game
{
    /// <summary>
    /// One award entry: name is the key addProgress looks up, profile_name is the property it is
    /// saved under, count is the progress gathered this level, and single_level chooses between
    /// keeping the best value and adding to a running total.
    /// </summary>
    class SingleAward
    {
        public string name;
        public string profile_name;
        public int count;
        public bool single_level;

        public SingleAward(string _name, string _prof_name, bool _is_single)
        {
            name = _name;
            profile_name = _prof_name;
            count = 0;
            single_level = _is_single;
        }
    }
    public class CInGameAwards : MonoBehaviour
    {
        public static CInGameAwards Instance
        {
            get;
            private set;
        }

        Dictionary<string, int> level_awards;
        List<SingleAward> awards;


        int last_medal; // Медаль до того, как мы прошли уровень

        void OnEnable()
        {
            // The list is rebuilt on every enable, so every count starts at zero for each level.
            Instance = this;
            level_awards = new Dictionary<string, int>();
            awards = new List<SingleAward>();
            awards.Add(new SingleAward("all_gold_levels", "award1_", false));
            awards.Add(new SingleAward("all_levels", "award2_", false));
            awards.Add(new SingleAward("skeleton", "award3_", false));
            awards.Add(new SingleAward("succubus", "award4_", false));
            awards.Add(new SingleAward("witch", "award5_", false));
            awards.Add(new SingleAward("boar", "award6_", false));
            awards.Add(new SingleAward("scorp", "award7_", false));
            awards.Add(new SingleAward("sandglass", "award9_", false));
            awards.Add(new SingleAward("level_gold", "award13_", true));
            awards.Add(new SingleAward("level_food", "award14_", true));
            awards.Add(new SingleAward("level_mana", "award15_", true));
            awards.Add(new SingleAward("level_wood", "award16_", true));
            awards.Add(new SingleAward("fire", "award17_", false));
            awards.Add(new SingleAward("all_silver_levels", "award24_", false));
            awards.Add(new SingleAward("level43_food", "award11_", true));
            awards.Add(new SingleAward("level41_wood", "award19_", true));
            awards.Add(new SingleAward("level33_gold", "award29_", true));
            awards.Add(new SingleAward("occupied_mummy", "award20_", false));
            awards.Add(new SingleAward("all_extra_levels", "award26_", false));


            // The key is built from the level number, so level 12 reads "level12_medal".
            last_medal = CProfileManager.getProperty("level" + GameController.Current_level_number + "_medal");
        }

        // Сохраняем результаты прохождения уровня
        public void saveResults(CLevelResult level_results)
        {
            // Without a profile nothing is stored, not even the one-off level flags.
            if (!CProfileManager.isExist())
                return;


            addLevelAward();
            int cur_level = GameController.Current_level_number;

            // Levels up to 50 feed the medal awards, and each counter is bumped only the first
            // time the medal reaches its threshold. For example, a stored medal of 1 and a new
            // medal of 3 adds to gold and silver but not to all_levels.
            if (cur_level <= 50)
            {

                if (CLevelTiming.Instance.medal == 3 && last_medal < 3)
                {
                    addProgress("all_gold_levels", 1);
                }

                if (CLevelTiming.Instance.medal >= 2 && last_medal < 2)
                {
                    addProgress("all_silver_levels", 1);
                }

                if (CLevelTiming.Instance.medal > 0 && last_medal <= 0)
                {
                    addProgress("all_levels", 1);
                }
            }
            else 
            {
                 // Levels above 50 count only when the stored medal is 0 or less, whatever medal
                 // this run earned.
                 if (last_medal <= 0)
                {
                    addProgress("all_extra_levels", 1);
                }
            }

            addProgress("level_food", CLevelController.Instance.all_level_resource.getValue("food"));
            addProgress("level_wood", CLevelController.Instance.all_level_resource.getValue("wood"));
            addProgress("level_gold", CLevelController.Instance.all_level_resource.getValue("gold"));
            addProgress("level_mana", CLevelController.Instance.all_level_resource.getValue("mana"));

            addProgress("fire", CLevelController.Instance.all_level_resource.getValue("fire"));

            // Adds 1 only when EnemyMummy.OccupiedFirstBuilding is false.
            if (cur_level == 27)
                addProgress("occupied_mummy", EnemyMummy.OccupiedFirstBuilding ? 0 : 1);

            if (cur_level == 43)
            {
                addProgress("level43_food", CLevelController.Instance.all_level_resource.getValue("food"));
            }


            if (cur_level == 33)
            {
                addProgress("level33_gold", CLevelController.Instance.all_level_resource.getValue("gold"));
            }

            if (cur_level == 41)
            {
                addProgress("level41_wood", CLevelController.Instance.getObjectCount("tree", 2));
            }


            foreach (SingleAward a in awards)
            {
                int cur_prof_award = CProfileManager.getProperty(a.profile_name);
                // Single-level awards keep the best result: a stored 40 with 55 gathered becomes
                // 55. All other awards are added, so 40 plus 55 gives 95.
                if (a.single_level)
                {
                    if (cur_prof_award < a.count)
                        CProfileManager.setProperty(a.profile_name, a.count);
                }
                else
                    CProfileManager.setProperty(a.profile_name, cur_prof_award + a.count);
            }


            // award25_ counts consecutive improving finishes of the same level; once it reaches 3
            // it is no longer changed.
            if (CProfileManager.getProperty("award25_") < 3)
            {
                // Counts as an improvement when there are more points, a faster time, or no best
                // time recorded yet (0).
                if (level_results.last_total_points < level_results.total_points ||
                    level_results.last_best_time > CLevelTiming.Instance.game_main_timer || level_results.last_best_time == 0)
                {
                    // Finishing the same level again extends the streak, a different level
                    // restarts it at 1, and a finish that does not improve resets it to 0.
                    if (CProfileManager.getProperty("last_competed_level") == GameController.Current_level_number)
                    {
                        CProfileManager.setProperty("award25_", CProfileManager.getProperty("award25_") + 1);
                    }
                    else
                        CProfileManager.setProperty("award25_", 1);
                }
                else
                    CProfileManager.setProperty("award25_", 0);
            }
            // Saved after the streak check so the next call compares against this level.
            CProfileManager.setProperty("last_competed_level", GameController.Current_level_number);
        }

        void addLevelAward()
        {
            // One-off flags are set to 1 for completing these levels, whatever the medal.
            switch (GameController.Current_level_number)
            {
                case 1:
                    CProfileManager.setProperty("award30_", 1);
                    break;
                case 3:
                    CProfileManager.setProperty("award8_", 1);
                    break;
                case 10:
                    CProfileManager.setProperty("award12_", 1);
                    break;
                case 25:
                    CProfileManager.setProperty("award22_", 1);
                    break;
                case 30:
                    CProfileManager.setProperty("award18_", 1);
                    break;
                case 45:
                    CProfileManager.setProperty("award23_", 1);
                    break;

                case 40:
                    CProfileManager.setProperty("award10_", 1);
                    break;
            }
        }

        void considerSingleLevelAward()
        {
        }

        // Сохраним данные, которые нужны для награды
        public void addProgress(string _name, int _count)
        {
            // Names not in the list are ignored, and amounts are added, so repeated calls for one
            // name accumulate.
            SingleAward award = awards.Find(a => a.name == _name);
            if (award != null)
            {
                award.count += _count;
            }
        }

        void considerAwardMedals()
        {
        }
    }
}
