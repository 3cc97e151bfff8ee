/*
 * Checks BGMmanager. One instance carries the title music into the game scene without restarting
 * it. ChangeBGM on the first track ignores a clip with the name already playing but takes it once
 * that track is stopped. ChangeBGM2 sets the second track's volume according to the clip.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class Job18SoundTest : GameTest
    {
        static BGMmanager Sound { get { return BGMmanager.Instance; } }

        /// <summary>
        /// Creates a 30-second mono clip at 44100 Hz (44100 × 30 samples) that is not streamed.
        /// Only its name and identity matter to the tests.
        /// </summary>
        static AudioClip Clip(string name)
        {
            return AudioClip.Create(name, 44100 * 30, 1, 44100, false);
        }

        [Fact]
        public void MusicGoesOnIntoTheGame()
        {
            Title();
            BGMmanager first = Sound;
            AudioSource music = first.BackSound2;
            Do("click StartSceneMenu/btn_tabStart");
            Do("click StartSceneMenu/btn_new");
            Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<GameSystem>() != null, 3));
            Engine.Frame();
            // After the scene change exactly one BGMmanager exists, and it is the same object as
            // on the title.
            Assert.Single(Object.FindObjectsOfType<BGMmanager>());
            Assert.Same(first, Sound);
            Assert.True(music.isPlaying);
            Assert.Equal("basic", music.clip.name);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void TheClipAlreadyPlayingIsNotRestarted()
        {
            Title();
            AudioClip rain = Clip("rain");
            Sound.ChangeBGM(rain);
            // A fresh clip also named rain does not replace the playing one, so the match is by
            // name.
            Sound.ChangeBGM(Clip("rain"));
            Assert.Same(rain, Sound.BackSound.clip);
            Assert.True(Sound.BackSound.isPlaying);

            Sound.StopBGM1();
            AudioClip again = Clip("rain");
            Sound.ChangeBGM(again);
            Assert.Same(again, Sound.BackSound.clip);
            Assert.True(Sound.BackSound.isPlaying);
            Sound.ChangeBGM(Clip("wind"));
            Assert.Equal("wind", Sound.BackSound.clip.name);
        }

        [Fact]
        public void SecondTrackVolumeFollowsItsClip()
        {
            Title();
            Sound.ChangeBGM2(eBGM.dead);
            Assert.Equal("dead", Sound.BackSound2.clip.name);
            // The dead clip plays at volume 0.7 and basic at 0.2.
            Assert.Equal(0.7f, Sound.BackSound2.volume);
            Assert.True(Sound.BackSound2.isPlaying);
            Sound.ChangeBGM2(eBGM.basic);
            Assert.Equal(0.2f, Sound.BackSound2.volume);
        }
    }
}
