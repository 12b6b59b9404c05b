namespace game
{
    /// <summary>
    /// Kinds of enemies that speed bonuses slow down.
    /// </summary>
    public enum E_ENEMY_TYPES
    {
        ENEMY_SKELETON,
        ENEMY_MUMMY,
        ENEMY_SUCCUB,
        ENEMY_SCORPION
    }
}
