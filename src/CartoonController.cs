using System.Collections.Generic;

namespace game
{
    /// <summary>
    /// The cartoons shown before levels, each once.
    /// </summary>
    public static class CartoonController
    {
        static readonly Dictionary<int, string> cartoons_before = new Dictionary<int, string>
        {
            { 1, "Cartoon_Intro" }
        };

        /// <summary>
        /// The cartoon scene due before the level the first time, noted in the profile; else
        /// string.Empty.
        /// </summary>
        public static string showCartoonScene(int level, bool before)
        {
            if (!before || !cartoons_before.TryGetValue(level, out string scene) || CProfileManager.getProperty(scene + "_shown") > 0)
                return string.Empty;
            CProfileManager.setProperty(scene + "_shown", 1);
            CProfileManager.saveProfile();
            return scene;
        }
    }
}
