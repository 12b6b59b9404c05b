using UnityEngine;

namespace game
{
    /// <summary>
    /// The scene's sound settings and the button click.
    /// </summary>
    public class CSoundManager : MonoBehaviour
    {
        public static float sound_volume = 1;
        public AudioClip click_sound;

        public static CSoundManager Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }

        public static void SetAllSoundVolume()
        {
            foreach (AudioSource source in FindObjectsOfType<AudioSource>())
                source.volume = sound_volume;
        }

        /// <summary>
        /// Plays the clip on the manager's AudioSource, or its click sound when there is none.
        /// </summary>
        public static void buttonClick(AudioClip clip)
        {
            AudioSource source = Instance.GetComponent<AudioSource>();
            source.clip = clip ? clip : Instance.click_sound;
            source.Play();
        }
    }
}
