using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The road: its children are the points in order; enemies mark points as dangerous.
    /// </summary>
    public class CWaypoins : MonoBehaviour
    {
        public List<int> danger_points = new List<int>();

        public static CWaypoins Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }

        public Transform getPoint(int index)
        {
            return transform.GetChild(index);
        }

        public int getNearPoint(Vector3 position)
        {
            int nearest = 0;
            for (int i = 1; i < transform.childCount; ++i)
            {
                if (Vector3.Distance(getPoint(i).position, position) < Vector3.Distance(getPoint(nearest).position, position))
                    nearest = i;
            }
            return nearest;
        }

        /// <summary>
        /// The first dangerous point met on the road between the points nearest from and to, or -1.
        /// </summary>
        public int isRoadDanger(Vector3 from, Vector3 to)
        {
            int start = getNearPoint(from);
            int end = getNearPoint(to);
            int step = end >= start ? 1 : -1;
            for (int i = start; i != end + step; i += step)
            {
                if (danger_points.Contains(i))
                    return i;
            }
            return -1;
        }
    }
}
