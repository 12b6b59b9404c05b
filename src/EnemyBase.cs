using System;
using UnityEngine;

namespace game
{
    /// <summary>
    /// An enemy that the level sends, and the seconds between its waves.
    /// </summary>
    [Serializable]
    public class EnemyBase
    {
        public GameObject enemyPrefrab;
        public float Timer;
    }
}
