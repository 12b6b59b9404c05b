// Stand-in for the Unity engine: loading a scene records it, and the host builds it, as the scenes
// themselves are not written.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;
    }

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
