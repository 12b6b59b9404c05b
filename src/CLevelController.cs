/*
 * Tracks a running level's resources in two lists: resources is what can still be spent, while
 * all_level_resource only grows with each gain and becomes the level's score. setLevelComplete
 * turns the timer's medal, that score and the elapsed time into profile properties and saves them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The running level: its resources, its objects, and its completion.
    /// </summary>
    public class CLevelController : MonoBehaviour
    {
        public ResourceList resources = new ResourceList();
        public ResourceList all_level_resource = new ResourceList();
        bool is_complete;

        public static CLevelController Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }

        void Start()
        {
            resources = new ResourceList();
            // This reads CLevelConfig.Instance, so a CLevelConfig must already be enabled when
            // Start runs.
            resources.addResources(CLevelConfig.Instance.start_resorce);
            CInGameBonus.enableBonuses();
        }

        public void AddResource(ResourceList gained)
        {
            resources.addResources(gained);
            all_level_resource.addResources(gained);
        }

        public List<CUniversalObject> getUniObjects(string name, bool part = false)
        {
            List<CUniversalObject> objects = new List<CUniversalObject>(FindObjectsOfType<CUniversalObject>());
            // With part true, a name matches as a substring, so "mill" also finds "mill_2";
            // otherwise only an exact name matches.
            return objects.FindAll(o => part ? o.name.Contains(name) : o.name == name);
        }

        public CUniversalObject getUniObject(string name)
        {
            List<CUniversalObject> objects = getUniObjects(name);
            return objects.Count > 0 ? objects[0] : null;
        }

        public int getObjectCount(string name, int stages)
        {
            // Counts exact-name objects that have finished at least the given number of stages; a
            // count of 0 includes them all.
            return getUniObjects(name).FindAll(o => o.finished_stage_count >= stages).Count;
        }

        /// <summary>
        /// Gives the medal, saves the awards and the level's results, and unlocks the next level;
        /// only the first call counts.
        /// </summary>
        public void setLevelComplete()
        {
            if (is_complete)
                return;
            is_complete = true;
            // Stopping the timer first computes the medal that is read below.
            CLevelTiming.Instance.stopTimer();

            string level = "level" + GameController.Current_level_number;
            CLevelResult result = new CLevelResult();
            result.total_points = all_level_resource.getTotal();
            // The old bests are read before anything is written, so missing keys give 0 and the
            // comparisons use the previous values.
            result.last_total_points = CProfileManager.getProperty(level + "_best_total");
            result.last_best_time = CProfileManager.getProperty(level + "_best_time");
            CInGameAwards.Instance.saveResults(result);

            int medal = CLevelTiming.Instance.medal;
            if (medal > CProfileManager.getProperty(level + "_medal"))
                CProfileManager.setProperty(level + "_medal", medal);
            if (result.total_points > result.last_total_points)
                CProfileManager.setProperty(level + "_best_total", result.total_points);
            int time = (int)CLevelTiming.Instance.game_main_timer;
            // A stored 0 means no best time yet. The time is truncated, so 42.9 seconds is saved
            // as 42.
            if (result.last_best_time == 0 || time < result.last_best_time)
                CProfileManager.setProperty(level + "_best_time", time);

            string next_level = "level" + (GameController.Current_level_number + 1) + "_medal";
            // For level 4, for example, this marks level5_medal as -1 only when it is still 0, so
            // a medal already earned there is kept.
            if (CProfileManager.getProperty(next_level) == 0)
                CProfileManager.setProperty(next_level, -1);
            CProfileManager.saveProfile();
        }
    }
}
