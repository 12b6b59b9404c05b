using UnityEngine;

namespace game
{
    /// <summary>
    /// Developer keys: number keys 1..9 add 50 of each listed resource, Enter finishes the level,
    /// keypad plus and minus double or halve the game speed.
    /// </summary>
    public class CLevelCheats : MonoBehaviour
    {
        public Sprite[] cheatsResources;

        // Use this for initialization
        void Start()
        {
            // Removed unless cheats are on, but kept when the levels config is absent, so scenes
            // opened alone still have the keys.
            if (!GameController.isGamePlayCheats && CLevelsConfig.Instance)
                Destroy(this);
        }

        // Update is called once per frame
        void Update()
        {
            for(int i = 0; i < cheatsResources.Length; ++i)
            {
                // Index 0 maps to key 1; more than nine resources run past the number keys.
                if (Input.GetKeyUp(KeyCode.Alpha1 + i))
                {
                    CLevelController.Instance.AddResource(new ResourceList(cheatsResources[i], 50));
                }
            }

            if (Input.GetKeyUp(KeyCode.KeypadEnter) || Input.GetKeyUp(KeyCode.Return))
            {
                CLevelController.Instance.setLevelComplete();
            }
            if (Input.GetKeyUp(KeyCode.KeypadPlus))
            {
                // Doubling and halving are exact, so equal presses of plus and minus bring the
                // speed back.
                Time.timeScale *= 2;
            }
            if (Input.GetKeyUp(KeyCode.KeypadMinus))
            {
                Time.timeScale /= 2;
            }
        }
    }
}
