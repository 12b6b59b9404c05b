using System;

namespace game
{
    /// <summary>
    /// One stage of a level object's work: how long it takes and what starting it costs.
    /// </summary>
    [Serializable]
    public class Stage
    {
        public string name;
        public float WorkTime;
        public StageNeed Need = new StageNeed();
    }
}
