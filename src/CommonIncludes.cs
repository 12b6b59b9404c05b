using System;
using System.Collections;
using UnityEngine;

namespace game
{
    /// <summary>
    /// Coroutine helpers and object look-ups that scripts share.
    /// </summary>
    public static class CommonIncludes
    {
        public static IEnumerator doAfterSeconds(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        /// <summary>
        /// The child of that name at any depth, inactive ones too, or null.
        /// </summary>
        public static GameObject getChildGameObject(GameObject parent, string name)
        {
            for (int i = 0; i < parent.transform.childCount; ++i)
            {
                GameObject child = parent.transform.GetChild(i).gameObject;
                GameObject found = child.name == name ? child : getChildGameObject(child, name);
                if (found)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Hands on a value going from from to to over time, once a frame, ending on to.
        /// </summary>
        public static IEnumerator universalTimeLerp(float from, float to, float time, Action<float> action)
        {
            for (float timer = 0; timer < time; timer += Time.deltaTime)
            {
                action(from + (to - from) * timer / time);
                yield return null;
            }
            action(to);
        }

        /// <summary>
        /// As universalTimeLerp, and with back, back again to from over the same time.
        /// </summary>
        public static IEnumerator universalPingPongLerp(float from, float to, float time, bool back, Action<float> action)
        {
            for (int leg = 0; leg < (back ? 2 : 1); ++leg)
            {
                IEnumerator lerp = leg == 0 ? universalTimeLerp(from, to, time, action) : universalTimeLerp(to, from, time, action);
                while (lerp.MoveNext())
                    yield return lerp.Current;
            }
        }
    }
}
