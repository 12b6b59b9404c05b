namespace game
{
    /// <summary>
    /// Weather of a level.
    /// </summary>
    public enum E_WEATHER_TYPE
    {
        NONE
    }
}
