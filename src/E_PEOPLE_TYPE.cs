namespace game
{
    /// <summary>
    /// Kinds of units; E_ALL stands for the plain workers.
    /// </summary>
    public enum E_PEOPLE_TYPE
    {
        E_ALL,
        E_HERO,
        E_WIFE,
        E_KNIGHT,
        E_DOG,
        E_MERCENARY
    }
}
