using System;
using System.Collections.Generic;

namespace game
{
    /// <summary>
    /// The stages of a level object, in order, and the one it is at.
    /// </summary>
    [Serializable]
    public class CObjectConfig
    {
        public List<Stage> stages = new List<Stage>();
        public int current_stage;

        public Stage getCurrentStage()
        {
            return current_stage < stages.Count ? stages[current_stage] : null;
        }

        public Stage getStageByName(string name)
        {
            return stages.Find(s => s.name == name);
        }
    }
}
