// Stand-in for the Unity engine: assets as named placeholders, text resources read from files
// beside the program, and the folder for saved data.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// A named placeholder for a picture.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A named placeholder for a sound.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A text resource.
    /// </summary>
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text
        {
            get;
            private set;
        }
    }

    /// <summary>
    /// Loads resources shipped beside the program.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Reads Resources/path.txt beside the program, or null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file))
                return null;
            return (T)(Object)new TextAsset(File.ReadAllText(file));
        }
    }

    /// <summary>
    /// Where the game keeps its saved data.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The current folder unless the host points it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get;
            set;
        } = Directory.GetCurrentDirectory();
    }

    /// <summary>
    /// Heads a group of fields in the inspector; nothing here reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// Marks a private field that the scene sets.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
