/*
 * Steps through a list of sprite frames on the object's SpriteRenderer, or on a UI Image when
 * there is none. Frames can be chosen by index, by ratio, by timed coroutines running forward or
 * backward, or in step with the parent CUniversalObject's work time. Every change goes through
 * SetSpriteByIndex, whose false return ends the stepping loops. anim_enabled is set to true while
 * a stepping coroutine runs and back to false when it finishes normally.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace game
{
    public class CImageHolder : MonoBehaviour
    {
        private SpriteRenderer spriteRenderer;
        private Image image;
        public List<Sprite> Sprites = new List<Sprite>();
        public int currentIndex; // Текущий спрайт
        CUniversalObject uni_object;

        public bool anim_enabled
        {
            get;
            private set;
        }

        void OnEnable()
        {
            anim_enabled = false;
            spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            image = gameObject.GetComponent<Image>();

            // Expects a parent transform; the CUniversalObject on that parent, if there is one, is
            // what uniObjectUpdate follows.
            uni_object = transform.parent.GetComponent<CUniversalObject>();
        }

        public void addSprite(Sprite _sprite)
        {
            Sprites.Add(_sprite);
        }

        public void removeLastSprites(int _count)
        {
            if (_count > Sprites.Count || _count == 0)
                return;
            Sprites.RemoveRange(Sprites.Count - _count, _count);
        }

        // Переключение спрайта по индексу
        public bool SetSpriteByIndex(int index)
        {
            if (index < 0 || index >= Sprites.Count)
                return false;

            // Asking for the sprite already shown returns false without touching the renderer, so
            // autoUpdate's reset to 0 changes nothing when currentIndex is already 0.
            if (index == currentIndex)
                return false;

            if (spriteRenderer)
            {
                spriteRenderer.sprite = Sprites[index];
            }
            else
            {
                image.sprite = Sprites[index];
            }
            currentIndex = index;
            
            return true;
        }

        public void setLastSprite()
        {
            SetSpriteByIndex(Sprites.Count - 1);
        }

        // Метод для переключения на следующий спрайт
        bool nextSprite()
        {
            return SetSpriteByIndex(currentIndex + 1);
        }

        // Метод для переключения на предыдущий спрайт
        bool privSprite()
        {
            return SetSpriteByIndex(currentIndex - 1);
        }

        public void NextSprite() { nextSprite(); }
        public void PrivSprite() { privSprite(); }

        public int getCount()
        {
            return Sprites.Count;
        }

        // Случайный выбор спрайта
        public void RandomSprite()
        {
            int randomIndex = Random.Range(0, Sprites.Count);
            SetSpriteByIndex(randomIndex);
        }

        public void autoUpdate(float time)
        {
            // A positive time plays forward from the first sprite; zero or a negative time plays
            // backward from the current sprite over the absolute time.
            if (time > 0)
            {
                SetSpriteByIndex(0);
                StartCoroutine(switchImageByTimer(time));
            }
            else
            {
                StartCoroutine(reverseSwitchImageByTimer(-time));
            }
        }

        public void uniObjectUpdate()
        {
            if (!uni_object)
                return;
            // Stops every coroutine on this component, the timer ones included, so only the
            // work-time sync keeps running.
            StopAllCoroutines();
            StartCoroutine(switchImageByCurrentWorkTime());

        }

        IEnumerator switchImageByCurrentWorkTime()
        {
            if (Sprites.Count <= 1)
                yield break;

            if (currentIndex >= Sprites.Count)
                yield break;
            anim_enabled = true;

            Stage stage = uni_object.config.getCurrentStage();

            int finished_stage_count = uni_object.finished_stage_count;
            while (uni_object.is_working_now)
            {
                float wait_timer = stage.WorkTime / (Sprites.Count);
                // With WorkTime 10 and 5 sprites each slice is 2 seconds. At current_work_time 5
                // the index becomes 1, and under one slice it becomes -1, so the following
                // nextSprite shows sprite 2 or sprite 0.
                currentIndex = (int)(uni_object.current_work_time / wait_timer) - 1;
                float _timer = 0;
                while (_timer < wait_timer && uni_object.is_working_now)
                {
                    _timer += Time.deltaTime;

                    // Recomputed every frame, so a change to this stage's WorkTime while waiting
                    // stretches or shortens the current slice.
                    wait_timer = stage.WorkTime / (Sprites.Count);
                    yield return new WaitForEndOfFrame();
                }

                // Stepping past the last sprite, or a change in the finished stage count, ends the
                // loop on the last sprite. When work simply stops, the outer loop exits after this
                // step.
                if (!nextSprite() || finished_stage_count != uni_object.finished_stage_count)
                {
                    SetSpriteByIndex(Sprites.Count - 1);
                    break;
                }
            }

            anim_enabled = false;

        }

        IEnumerator switchImageByTimer(float time)
        {
            if (Sprites.Count <= 1)
                yield break;

            if (currentIndex >= Sprites.Count)
                yield break;


            anim_enabled = true;
            // Spreads time over the remaining steps plus one final wait. Time 3 with 4 sprites
            // from index 0 gives 0.75 s per wait, four waits in all, ending on index 3.
            float wait_timer = time / (Sprites.Count - currentIndex);
            yield return new WaitForSeconds(wait_timer);
            while (nextSprite())
            {
                yield return new WaitForSeconds(wait_timer);
            }
            anim_enabled = false;
        }

        IEnumerator reverseSwitchImageByTimer(float time)
        {
            if (Sprites.Count <= 1)
                yield break;

            if (currentIndex <= 0)
                yield break;

            anim_enabled = true;

            // Divides by the current index, so time 2 starting from index 4 gives 0.5 s per step
            // on the way down to index 0.
            float wait_timer = time / (currentIndex);
            yield return new WaitForSeconds(wait_timer);
            while (privSprite())
            {
                yield return new WaitForSeconds(wait_timer);
            }
            anim_enabled = false;
        }

        public void switchImageByRatio(float ratio)
        {
            // Works out to ratio times the count, floored: 0.6 with 4 sprites gives index 2, while
            // 1.0 gives 4, which is out of range and leaves the sprite unchanged.
            float spriteRatio = 1f / Sprites.Count;
            SetSpriteByIndex((int)(ratio / spriteRatio));
        }
    }

}
