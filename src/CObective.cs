using System;

namespace game
{
    /// <summary>
    /// An objective of a level, as the level config lists them.
    /// </summary>
    [Serializable]
    public class CObective
    {
    }
}
