/*
 * Wraps one bubble object and its Text, found even when inactive. show fills the text, moves the
 * bubble onto the button's position and activates it; hide deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace game
{
    /// <summary>
    /// The map's hint bubble, shown at a button with a text.
    /// </summary>
    public class MapBubble
    {
        GameObject bubble;
        Text bubble_text;

        public MapBubble(GameObject _bubble, GameObject _map, GameObject _owner)
        {
            bubble = _bubble;
            bubble_text = _bubble.GetComponentInChildren<Text>(true);
        }

        public void show(string text, Button button)
        {
            bubble_text.text = text;
            bubble.transform.position = button.transform.position;
            bubble.SetActive(true);
        }

        public void show(int level, Button button, TmpMapScene.PuzzleStatus status)
        {
            // For example, level 3 with HIDDEN shows the Level text, a space and 3, then a new
            // line with the PuzzleHidden text; any other status adds no second line.
            string text = TextReplaceController.getTextByKey("Level") + " " + level;
            if (status == TmpMapScene.PuzzleStatus.HIDDEN)
                text += "\n" + TextReplaceController.getTextByKey("PuzzleHidden");
            else if (status == TmpMapScene.PuzzleStatus.FOUND)
                text += "\n" + TextReplaceController.getTextByKey("PuzzleFound");
            show(text, button);
        }

        public void hide()
        {
            bubble.SetActive(false);
        }
    }
}
