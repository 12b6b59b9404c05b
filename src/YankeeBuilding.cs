using UnityEngine;

namespace game
{
    /// <summary>
    /// A production building; work_timer is the seconds one round of its work takes.
    /// </summary>
    public class YankeeBuilding : MonoBehaviour
    {
        public float work_timer;
    }
}
