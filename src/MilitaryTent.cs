using UnityEngine;

namespace game
{
    /// <summary>
    /// A military tent; its radar is the reach in which it sees enemies, drawn by radar_image.
    /// </summary>
    public class MilitaryTent : MonoBehaviour
    {
        public Collider2D radar;
        public GameObject radar_image;
    }
}
