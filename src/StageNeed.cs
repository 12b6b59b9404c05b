using System;

namespace game
{
    /// <summary>
    /// What a stage needs before it starts.
    /// </summary>
    [Serializable]
    public class StageNeed
    {
        public ResourceList Resources = new ResourceList();
    }
}
