namespace game
{
    /// <summary>
    /// Music of a level; the scripts here name no kind.
    /// </summary>
    public enum LEVEL_MUSIC_TYPE
    {
    }
}
