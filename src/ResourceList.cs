/*
 * Keeps integer counts keyed by resource name, and getValue reads any missing name as 0. Adding,
 * taking and checking walk the other list key by key, so only names present there are touched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace game
{
    /// <summary>
    /// Amounts of resources by name: a level's stock, what it gained, or what a stage costs.
    /// </summary>
    [Serializable]
    public class ResourceList
    {
        /// <summary>
        /// The positions here match the entries of the counts array in AddBaseResource; counts
        /// needs at least four entries.
        /// </summary>
        static readonly string[] base_resources = { "food", "wood", "gold", "mana" };

        public Dictionary<string, int> amounts = new Dictionary<string, int>();

        public ResourceList()
        {
        }

        public ResourceList(Sprite resource, int count)
        {
            // Keyed by the sprite's name.
            amounts[resource.name] = count;
        }

        public int getValue(string name)
        {
            return amounts.TryGetValue(name, out int count) ? count : 0;
        }

        /// <summary>
        /// Adds to food, wood, gold and mana in that order; an amount never drops below 0.
        /// </summary>
        public void AddBaseResource(int[] counts)
        {
            for (int i = 0; i < base_resources.Length; ++i)
                amounts[base_resources[i]] = Math.Max(0, getValue(base_resources[i]) + counts[i]);
        }

        public void addResources(ResourceList other)
        {
            foreach (KeyValuePair<string, int> resource in other.amounts)
                amounts[resource.Key] = getValue(resource.Key) + resource.Value;
        }

        public void takeResources(ResourceList other)
        {
            foreach (KeyValuePair<string, int> resource in other.amounts)
                amounts[resource.Key] = getValue(resource.Key) - resource.Value;
        }

        public bool hasResources(ResourceList other)
        {
            foreach (KeyValuePair<string, int> resource in other.amounts)
            {
                // A name missing here reads as 0, so any positive need for it fails; an empty list
                // passes.
                if (getValue(resource.Key) < resource.Value)
                    return false;
            }
            return true;
        }

        public int getTotal()
        {
            int total = 0;
            foreach (int count in amounts.Values)
                total += count;
            return total;
        }
    }
}
