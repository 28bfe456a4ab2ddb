/*
 * Drives BlockScript, BlockManager and PrefabSpawner through the stub frame clock, using the Add
 * and RunSeconds helpers of the SceneTest base. The manager made in the constructor starts with
 * tracks 1 and 2 busy, so each test can watch a block clear the flag of its own track. Blocks are
 * either built by hand the way the prefab holds them and started with StartAction, or taken from a
 * spawner that pools clones of a prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace pelvitor.Tests
{
    public class BlockTests : SceneTest
    {
        BlockManager mManager;

        public BlockTests()
        {
            // Tracks 1 and 2 start busy, and the tests later check that the blocks on those tracks
            // set them back to false.
            mManager = Add<BlockManager>("BlockManager", m => m.mTrackStatusList = new[] { false, true, true, false });
        }

        // A block as its prefab holds it: Collider2D, Image, and a hidden Text child.
        static GameObject NewBlockObject(GameObject go)
        {
            // The collider starts disabled, so the later check that EnableCollider is true shows
            // that starting the block turned it on.
            go.AddComponent<Collider2D>().enabled = false;
            BlockScript block = go.AddComponent<BlockScript>();
            block.mSpriteImage = go.AddComponent<Image>();
            var text = new GameObject("Text");
            text.transform.SetParent(go.transform);
            // The Text child starts inactive, and the first test expects StartAction to show it.
            text.SetActive(false);
            block.mText = text.AddComponent<Text>();
            return go;
        }

        static BlockScript StartBlock(int track, Vector3 startPos)
        {
            var go = new GameObject("Block");
            // The object is inactive while BlockScript and its fields are added, so Awake already
            // sees mSpriteImage and mText; SetActive(true) then wakes it, as a scene load would.
            go.SetActive(false);
            BlockScript block = NewBlockObject(go).GetComponent<BlockScript>();
            go.SetActive(true);
            block.TrackIndex = track;
            block.StartAction(startPos);
            return block;
        }

        [Fact]
        public void StartedBlocksCrossTheirLaneThenFreeTheirTrack()
        {
            BlockScript left = StartBlock(2, new Vector3(-5, 1, 0));
            BlockScript right = StartBlock(1, new Vector3(5, 2, 0));
            Assert.True(left.EnableCollider);
            Assert.True(left.mText.gameObject.activeSelf);
            Assert.InRange(left.transform.localScale.x, 0.4f, 0.6f);
            left.SetText("a");
            Assert.Equal("a", left.GetText());
            left.mSpriteImage.color = new Color(1, 0, 0, 1);
            Assert.Equal(new Color(1, 0, 0, 1), left.GetSpriteColor());

            // 10 units in 2 to 4 s: after 1 s between a quarter and half of the way.
            RunSeconds(1);
            // From x = -5, a 10-unit trip lasting 4 s reaches -2.5 after 1 s and one lasting 2 s
            // reaches 0; the 0.01 margins allow for frame rounding.
            Assert.InRange(left.transform.position.x, -2.51f, 0.01f);
            Assert.InRange(right.transform.position.x, -0.01f, 2.51f);
            Assert.Equal(1f, left.transform.position.y);
            Assert.True(mManager.mTrackStatusList[2]);

            // This brings the total to 4.1 s, past the longest possible trip, so both blocks have
            // arrived whatever random duration they got.
            RunSeconds(3.1f);
            Assert.Equal(5, left.transform.position.x, 0.001);
            Assert.Equal(-5, right.transform.position.x, 0.001);
            Assert.False(mManager.mTrackStatusList[2] || mManager.mTrackStatusList[1]);
            Assert.False(left.gameObject.activeSelf || right.gameObject.activeSelf);
        }

        [Fact]
        public void TouchedBlockStopsFreesItsTrackAndShrinksAway()
        {
            BlockScript block = StartBlock(2, new Vector3(-5, 0, 0));
            float startScale = block.transform.localScale.x;
            RunSeconds(1);
            float x = block.transform.position.x;
            block.OnSuccessTouch();
            Assert.False(mManager.mTrackStatusList[2]);

            RunSeconds(0.25f);
            // An unchanged x shows that the touch stopped the movement tween.
            Assert.Equal(x, block.transform.position.x);
            // With the stub's linear ease, the mean of the start scale and 0.1 is reached at the
            // midpoint, so this holds for a 0.5 s shrink, which the further 0.3 s wait (0.55 s in
            // all) then completes.
            Assert.Equal((startScale + 0.1f) / 2, block.transform.localScale.x, 0.01);
            Assert.True(block.gameObject.activeSelf);

            RunSeconds(0.3f);
            Assert.Equal(0.1, block.transform.localScale.x, 0.001);
            Assert.False(block.gameObject.activeSelf);
        }

        [Fact]
        public void SpawnerPoolsClonesReusesThemAndGrows()
        {
            // The prefab stays outside the scene, so only the two clones made from it at start-up
            // wake.
            GameObject prefab = NewBlockObject(StubHost.Prefab("Block"));
            var config = new PrefabSpawner.PrefabPoolConfig { prefabObj = prefab, initCount = 2 };
            PrefabSpawner spawner = Add<PrefabSpawner>("Spawner", s => s.prefabPoolConfigList = new List<PrefabSpawner.PrefabPoolConfig> { config });
            Assert.Same(spawner, PrefabSpawner.Instance);
            Assert.Same(prefab, spawner.GetPrefabObj("Block"));

            GameObject first = spawner.TryGetPrefabInstance("Block");
            GameObject second = spawner.TryGetPrefabInstance("Block");
            Assert.NotSame(first, second);
            Assert.Same(spawner.transform, first.transform.parent);
            // With both pooled instances handed out, TryGetPrefabInstance gives null;
            // GetPrefabInstance instead grows the pool.
            Assert.Null(spawner.TryGetPrefabInstance("Block"));
            // Instantiate's remapping points the clone's mText at the clone's own Text child, not
            // at the prefab's.
            Assert.Same(first.transform, first.GetComponent<BlockScript>().mText.transform.parent);

            GameObject third = spawner.GetPrefabInstance("Block");
            Assert.True(third != first && third != second && third.activeSelf);
            spawner.RecycleAllInstanceByPool("Block");
            Assert.False(first.activeSelf || second.activeSelf || third.activeSelf);
            // After the recycle, the first pooled instance is handed out again before any later
            // one.
            Assert.Same(first, spawner.GetPrefabInstance("Block"));
            Assert.Throws<KeyNotFoundException>(() => spawner.GetPrefabInstance("Unknown"));
        }
    }
}
