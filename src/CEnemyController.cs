/*
 * Holds the level's list of EnemyBase entries; the static Instance points at whichever controller
 * was enabled most recently.
 */
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The level's enemies and their timers.
    /// </summary>
    public class CEnemyController : MonoBehaviour
    {
        public List<EnemyBase> enemies_base = new List<EnemyBase>();

        public static CEnemyController Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }
    }
}
