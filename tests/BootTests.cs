/*
 * Checks start-up and scene loading: a boot component's first frame must set the frame rate and
 * the screen figures on GP and load GameLoop exactly once, a level load must keep only objects
 * flagged to survive along with a single SoundManager, and BlockPosConfig must copy its marker
 * positions into static values.
 */
using UnityEngine;
using Xunit;

namespace pelvitor.Tests
{
    public class BootTests : SceneTest
    {
        [Fact]
        public void FirstFrameSetsTheScreenFiguresAndLoadsGameLoopOnce()
        {
            // With a 1080 by 1920 window, the expected max world X of 2.8125 is half of the 5.625
            // unit width.
            Screen.SetResolution(1080, 1920, false);
            Add<GameBootScript>("Boot");
            StubHost.RunFrame();
            Assert.Equal(60, Application.targetFrameRate);
            Assert.Equal(5.625, GP.mScreenWidthInUnit, 0.001);
            Assert.Equal(639, GP.mScreenWidthInUIPix, 0.001);
            Assert.Equal(2.8125, GP.mMaxWorldXPos, 0.001);
            Assert.Equal("GameLoop", Application.loadedLevelName);
            // This object is made after the load, so if GameLoop were loaded a second time during
            // the next half second, the object would be destroyed and compare equal to null.
            var levelObject = new GameObject("LevelObject");
            RunSeconds(0.5f);
            Assert.True(levelObject != null);
        }

        [Fact]
        public void LoadLevelKeepsOnlyObjectsMarkedToStay()
        {
            DontDestroyScript kept = Add<DontDestroyScript>("Kept");
            PlayerRecord record = Add<PlayerRecord>("Record");
            SoundManager sound = Add<SoundManager>("Sound", s => s.mAudipClipList = new AudioClip[0]);
            var plain = new GameObject("Plain");
            Application.LoadLevel("GameLoop");
            Assert.True(kept != null && record != null && sound != null);
            // Unity's == reports a destroyed object as null, so this shows the load removed the
            // unmarked object.
            Assert.True(plain == null);
            // The scene that holds the manager is loaded again: its copy goes, the first stays.
            SoundManager copy = Add<SoundManager>("Sound", s => s.mAudipClipList = new AudioClip[0]);
            Assert.True(copy == null);
            Assert.Same(sound, SoundManager.Instance);
            // Destroying the kept manager must also clear the static instance.
            GameObject.Destroy(sound.gameObject);
            Assert.Null(SoundManager.Instance);
        }

        [Fact]
        public void BlockPosConfigReadsItsFourMarkers()
        {
            Add<BlockPosConfig>("BlockPosConfig", config =>
            {
                config.mGameRightUpperObj = Marker(2.8f, 5);
                config.mGameLeftUpperObj = Marker(-2.8f, 5);
                config.mPlayerTopMostPoint = Marker(0, 1.5f);
                config.mPlayerDownMostPoint = Marker(0, -4);
            });
            Assert.Equal(1.5f, BlockPosConfig.mPlayerTopMostYPos);
            Assert.Equal(-4f, BlockPosConfig.mPlayerDownMostYPos);
            Assert.Equal(new Vector3(2.8f, 5, 0), BlockPosConfig.GetGameRightUpperPos());
            Assert.Equal(new Vector3(-2.8f, 5, 0), BlockPosConfig.GetGameLeftUpperPos());
        }

        static GameObject Marker(float x, float y)
        {
            var marker = new GameObject("Marker");
            marker.transform.position = new Vector3(x, y, 0);
            return marker;
        }
    }
}
