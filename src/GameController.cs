namespace game
{
    /// <summary>
    /// Game-wide switches and the level being played.
    /// </summary>
    public static class GameController
    {
        public static bool isGamePlayCheats = false;
        public static bool isMapCheats = false;

        // This build has the collection levels.
        public static bool isCollectorMode = true;

        /// <summary>
        /// 0 until a level is chosen, so 0 means a scene opened alone.
        /// </summary>
        public static int Current_level_number
        {
            get;
            set;
        }
    }
}
