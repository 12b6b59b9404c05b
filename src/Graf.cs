using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The points of a map path, in order.
    /// </summary>
    public class Graf : MonoBehaviour
    {
        public List<Vector3> points = new List<Vector3>();
    }
}
