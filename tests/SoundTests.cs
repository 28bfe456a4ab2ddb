/*
 * Checks SoundManager's pool of four AudioSources: a full pool reuses the first channel, a channel
 * whose clip has ended is free again, unknown names and a disabled manager play nothing, and the
 * disabled state lasts into a new run once PlayerPrefs is saved.
 */
using UnityEngine;
using Xunit;

namespace pelvitor.Tests
{
    public class SoundTests : SceneTest
    {
        static SoundManager NewSoundManager()
        {
            // At 44100 Hz, 44100 samples make the button clip 1 s long and 88200 samples make the
            // score clip 2 s long, which the timing at the end of the first test relies on.
            SoundManager sound = Add<SoundManager>("Sound", s => s.mAudipClipList = new[]
            {
                AudioClip.Create(GP.mButtonCommonSound, 44100, 1, 44100, false),
                AudioClip.Create(GP.mGetScoreSound, 88200, 1, 44100, false),
            });
            StubHost.RunFrame();
            return sound;
        }

        [Fact]
        public void FourChannelsPlayAndAFifthSoundCutsTheFirstOff()
        {
            SoundManager sound = NewSoundManager();
            string[] names = { GP.mButtonCommonSound, GP.mGetScoreSound, GP.mGetScoreSound, GP.mButtonCommonSound, GP.mGetScoreSound };
            var channels = new AudioSource[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                channels[i] = sound.PlaySound(names[i]);
            }
            Assert.Equal(4, new System.Collections.Generic.HashSet<AudioSource>(channels).Count);
            // With all four channels busy, the fifth call takes the first channel and replaces its
            // clip.
            Assert.Same(channels[0], channels[4]);
            Assert.Equal(GP.mGetScoreSound, channels[0].clip.name);

            // The fourth channel's 1 s clip is over; the other three still play the 2 s one.
            RunSeconds(1.1f);
            Assert.Same(channels[3], sound.PlaySound(GP.mButtonCommonSound));
        }

        [Fact]
        public void UnknownOrSwitchedOffSoundsGiveNull()
        {
            SoundManager sound = NewSoundManager();
            Assert.Null(sound.PlaySound("no_such_sound"));
            sound.EnableSound = false;
            Assert.Null(sound.PlaySound(GP.mButtonCommonSound));
        }

        [Fact]
        public void SoundSwitchedOffStaysOffOnTheNextRun()
        {
            NewSoundManager().EnableSound = false;
            // Unity writes PlayerPrefs to disk when the game quits.
            PlayerPrefs.Save();
            StubHost.NewRun();
            // A null here means the new manager read the saved off switch.
            Assert.Null(NewSoundManager().PlaySound(GP.mButtonCommonSound));
        }
    }
}
