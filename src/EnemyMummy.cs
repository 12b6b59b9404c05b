using UnityEngine;

namespace game
{
    /// <summary>
    /// The mummy enemy; OccupiedFirstBuilding is set once it took the first building.
    /// </summary>
    public class EnemyMummy : MonoBehaviour
    {
        public static bool OccupiedFirstBuilding;
    }
}
