// Stand-in for the Unity engine: loading a scene records it, and the host builds it, as the scenes
// themselves are not written.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Whether a load replaces the scene or adds to it.
    /// </summary>
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    /// <summary>
    /// A loaded scene, by name.
    /// </summary>
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// Records the scenes that the game loads.
    /// </summary>
    public static class SceneManager
    {
        static string active_scene = string.Empty;

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            active_scene = sceneName;
            Engine.requestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active_scene };
        }
    }
}
