// Stand-in for the Unity engine: the UI components that the game uses; they put their object on
// a RectTransform.
namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a sprite on the UI.
    /// </summary>
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// Shows a text on the UI.
    /// </summary>
    public class Text : Component
    {
        public string text = string.Empty;
    }

    /// <summary>
    /// A clickable object; the host calls what its click is wired to.
    /// </summary>
    public class Button : Component
    {
    }
}
