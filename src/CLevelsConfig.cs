using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// Settings of all levels; gold_times holds the gold time of level N at N - 1.
    /// </summary>
    public class CLevelsConfig : MonoBehaviour
    {
        public List<float> gold_times = new List<float>();

        public static CLevelsConfig Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }

        public float getGoldTime(int level)
        {
            return gold_times[level - 1];
        }
    }
}
