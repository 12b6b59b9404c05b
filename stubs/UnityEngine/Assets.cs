// Stand-in for the Unity engine: assets as named placeholders, text resources read from files
// beside the program, and the folder for saved data.
using System;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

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

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
