using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The game's texts by key, read from Resources/localization.txt (key=text lines).
    /// </summary>
    public static class TextReplaceController
    {
        static Dictionary<string, string> texts;

        public static string getTextByKey(string key)
        {
            if (texts == null)
            {
                texts = new Dictionary<string, string>();
                foreach (string line in Resources.Load<TextAsset>("localization").text.Split('\n'))
                {
                    int split = line.IndexOf('=');
                    if (split > 0)
                        texts[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
                }
            }
            // A key without a text shows as itself.
            return texts.TryGetValue(key, out string text) ? text : key;
        }
    }
}
