using UnityEngine;

namespace game
{
    /// <summary>
    /// A defence tower; fire_cooldown is the seconds between its shots.
    /// </summary>
    public class Tower : MonoBehaviour
    {
        public float fire_cooldown = 1;
    }
}
