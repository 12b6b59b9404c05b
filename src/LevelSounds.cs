/*
 * Holds four voice clips set in the scene; each OnEnable makes this component the static Instance,
 * so the one enabled last is the one found.
 */
using UnityEngine;

namespace game
{
    /// <summary>
    /// The level's voice lines.
    /// </summary>
    public class LevelSounds : MonoBehaviour
    {
        public AudioClip hero_target1;
        public AudioClip hero_target2;
        public AudioClip wife_target1;
        public AudioClip wife_target2;

        public static LevelSounds Instance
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
