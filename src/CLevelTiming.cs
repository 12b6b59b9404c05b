using UnityEngine;

namespace game
{
    /// <summary>
    /// How long the level has run, and the medal that time earns at its end.
    /// </summary>
    public class CLevelTiming : MonoBehaviour
    {
        public float game_main_timer;
        public float day_timer;
        public float night_timer;
        public int medal;
        float added_gold_time;
        bool is_running = true;

        public static CLevelTiming Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }

        void Update()
        {
            if (is_running)
                game_main_timer += Time.deltaTime;
        }

        public void addGoldTimer(float seconds)
        {
            added_gold_time += seconds;
        }

        public void addDayNightTimers(float day, float night)
        {
            day_timer += day;
            night_timer += night;
        }

        /// <summary>
        /// Stops the clock: gold within the gold time, silver within twice that, else bronze.
        /// </summary>
        public void stopTimer()
        {
            is_running = false;
            float gold_time = CLevelConfig.Instance.Gold_time + added_gold_time;
            medal = game_main_timer <= gold_time ? 3 : game_main_timer <= gold_time * 2 ? 2 : 1;
        }
    }
}
