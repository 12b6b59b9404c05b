using UnityEngine;
using System.Collections.Generic;


namespace game
{
    /// <summary>
    /// Per-level settings; Instance points to the config enabled most recently.
    /// </summary>
    public class CLevelConfig : MonoBehaviour
    {
        [Header("Day/Weather")]
        public float day_time;

        public float weather_time;

        [Header("Upgrade")]
        public int food_upgrade_count;

        public int wood_upgrade_count;

        public int gold_upgrade_count;
        
        public int mana_upgrade_count;

        public int house_upgrade_count;

        public int barrack_upgrade_count;

        public int tower_upgrade_count;

        
        [Header("Resource")]
        public ResourceList start_resorce;

        [Header("Level Timing")]
        float gold_time = 180;
        public float Gold_time
        {
            get
            {
                // Without the levels config, for example a scene opened alone, a fixed 550 seconds
                // is used.
                if (!CLevelsConfig.Instance)
                    return 550;

                return CLevelsConfig.Instance.getGoldTime(GameController.Current_level_number);
               
            }
        }

        

        public E_WEATHER_TYPE weather = E_WEATHER_TYPE.NONE;

        [Header("Worker count")]
        public int start_worker_count = 2;

        [Header("Objectives")]
        public List<CObective> objectives;

        
        [Header("MUSIC")]
        public LEVEL_MUSIC_TYPE music;


        [Header("Dialog")]
        public Sprite[] DialogSprites; /// Спрайты для диалога
        public List<string> dialog_names; /// Имена для диалога
        public string dialog_left_name; /// Имя левого персонажа для диалога (не используется)
        public string dialog_right_name; /// Имя правого персонажа для диалога (не используется)
        public string dialog_key; /// Ключ для выбора определенного диалога для данного уровня (параметр в lucalization)
        public string end_dialog_key; // Ключ для выбора конечного диалога
        

        [Header("CARTOON")]
        public string next_cartoon = string.Empty;  /// Какие мульт после уровня
        public bool dialog_left_first = true;

        [Header("Other")]
        public float firework_timer = 3; // Время показа фейерверков

        // Use this for initialization
        void OnEnable ()
        {
            Instance = this;
        }

        public static CLevelConfig Instance
        {
            get;
            private set;
        }
    }
}
