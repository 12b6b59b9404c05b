using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// The level's units: where they gather and which heroes have joined.
    /// </summary>
    public class CUnitController : MonoBehaviour
    {
        public Vector3 place_pos;
        public List<CHero> heroes = new List<CHero>();

        public static CUnitController Instance
        {
            get;
            private set;
        }

        void OnEnable()
        {
            Instance = this;
        }

        public void AddHero(CHero hero)
        {
            heroes.Add(hero);
        }
    }
}
