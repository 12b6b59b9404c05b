/*
 * Loads a scene by name through Unity's SceneManager, adding it when additive is true and
 * replacing the open scenes otherwise; Instance holds the last enabled manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace game
{
    /// <summary>
    /// Moves between the game's scenes.
    /// </summary>
    public class CSceneManager : MonoBehaviour
    {
        public static CSceneManager Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }

        public void moveToScene(string scene_name, bool additive)
        {
            SceneManager.LoadScene(scene_name, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        }
    }
}
