/*
 * Checks CImageHolder on a bare UI Image holding four sprites and on the mill's SpriteRenderer in
 * level 1. Index setting and stepping are checked synchronously, while timed play and the
 * building's progress are checked by stepping engine time.
 */
using game;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace tests
{
    /// <summary>
    /// CImageHolder's stepping, timed play and building progress.
    /// </summary>
    public class SpriteTests : LevelTest
    {
        static CImageHolder holder(out Image image)
        {
            GameObject picture = new GameObject("picture");
            picture.transform.SetParent(new GameObject("frame").transform);
            image = picture.AddComponent<Image>();
            CImageHolder made = picture.AddComponent<CImageHolder>();
            for (int i = 0; i < 4; ++i)
                made.addSprite(new Sprite("s" + i));
            return made;
        }

        [Fact]
        public void Stepping_shows_the_chosen_sprite_and_refuses_the_current_or_out_of_range()
        {
            CImageHolder sprites = holder(out Image image);
            // Setting the index already shown returns false, as does index 4, one past the last of
            // four.
            Assert.True(sprites.SetSpriteByIndex(2));
            Assert.Equal("s2", image.sprite.name);
            Assert.False(sprites.SetSpriteByIndex(2));
            Assert.False(sprites.SetSpriteByIndex(4));
            // From s2, two steps stop at s3: stepping does not wrap past the last sprite.
            sprites.NextSprite();
            sprites.NextSprite();
            Assert.Equal("s3", image.sprite.name);
            sprites.PrivSprite();
            Assert.Equal("s2", image.sprite.name);
            sprites.switchImageByRatio(0.3f);
            Assert.Equal("s1", image.sprite.name);

            // Asking to remove more sprites than exist removes none; removing one leaves s0 to s2.
            sprites.removeLastSprites(5);
            Assert.Equal(4, sprites.getCount());
            sprites.removeLastSprites(1);
            sprites.setLastSprite();
            Assert.Equal("s2", image.sprite.name);
            sprites.RandomSprite();
            Assert.InRange(sprites.currentIndex, 0, 2);

            openLevel(1);
            Engine.RunFrame();
            find<CImageHolder>("mill_image").setLastSprite();
            Assert.Equal("mill_4", find<SpriteRenderer>("mill_image").sprite.name);
        }

        [Fact]
        public void Timed_play_steps_forward_from_the_first_sprite_or_back_to_it()
        {
            CImageHolder sprites = holder(out Image image);
            sprites.SetSpriteByIndex(2);
            // The duration is spread over the four sprites starting from s0, so 0.6 s shows s1,
            // 1.6 s shows s3, and play ends just after 2 s.
            sprites.autoUpdate(2);
            Engine.Run(0.6f);
            Assert.Equal("s1", image.sprite.name);
            Engine.Run(1);
            Assert.Equal("s3", image.sprite.name);
            Assert.True(sprites.anim_enabled);
            Engine.Run(0.5f);
            Assert.False(sprites.anim_enabled);

            // A negative duration plays backwards from the current sprite and ends on s0.
            sprites.autoUpdate(-3);
            Engine.Run(1.1f);
            Assert.Equal("s2", image.sprite.name);
            Engine.Run(3);
            Assert.Equal("s0", image.sprite.name);
        }

        [Fact]
        public void A_building_steps_through_its_sprites_while_a_worker_works_there()
        {
            openLevel(1);
            Engine.RunFrame();
            CUniversalObject mill = find<CUniversalObject>("mill");
            find<CHero>("hero").addTarget(mill, Vector3.zero);
            runUntil(() => mill.is_working_now);
            SpriteRenderer shown = find<SpriteRenderer>("mill_image");
            // 10 s over 5 sprites: each follows after 2 s, and the last comes as the stage ends.
            Engine.Run(5);
            // Progress follows the stage; the last sprite shows one frame after work ends.
            Assert.Equal("mill_1", shown.sprite.name);
            Engine.Run(2);
            Assert.Equal("mill_2", shown.sprite.name);
            runUntil(() => !mill.is_working_now);
            Engine.RunFrame();
            Assert.Equal("mill_4", shown.sprite.name);
        }
    }
}
