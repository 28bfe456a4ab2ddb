/*
 * Builds the boot scene and steps frames until the loaded level is GameLoop, then prints screen
 * figures, whether Boot and Keeper survived, and the stored best score. The GameLoop objects are
 * created only after that point, because the stub's LoadLevel destroys every root object not kept
 * that exists when it runs. Three seconds of frames follow, and the demo transforms are printed
 * after each one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pelvitor;

/// <summary>
/// Plays Unity's part and no more: lays out the boot scene, runs frames until GameBootScript has
/// loaded GameLoop, then lays out GameLoop's objects as that scene holds them and runs the demos.
/// </summary>
public static class Program
{
    static GameObject NewObject(string name, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static AudioClip Clip(string name)
    {
        // 44100 samples at 44100 Hz make each clip exactly one second long on the stub's frame
        // clock.
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    public static void Main()
    {
        Screen.SetResolution(1080, 1920, false);
        GameObject boot = NewObject("Boot");
        boot.AddComponent<GameBootScript>();
        GameObject keeper = NewObject("Keeper");
        keeper.AddComponent<DontDestroyScript>();
        keeper.AddComponent<PlayerRecord>();
        // The clip list is set inside the setup, so it is already in place when SoundManager
        // wakes, as it would be in a saved scene.
        StubHost.AddComponent<SoundManager>(keeper, s => s.mAudipClipList = new[] { Clip(GP.mButtonCommonSound), Clip(GP.mGetScoreSound), Clip(GP.mGetLetterSound), Clip(GP.mFailedSound) });
        while (Application.loadedLevelName != "GameLoop")
        {
            StubHost.RunFrame();
        }
        Console.WriteLine("screen width in units {0}, in UI pixels {1}, max world x {2}", GP.mScreenWidthInUnit, GP.mScreenWidthInUIPix, GP.mMaxWorldXPos);
        // The bool casts use the stub's rule that a destroyed object is false, so each one shows
        // whether the level load destroyed that object.
        Console.WriteLine("level {0} loaded; Boot lives on: {1}, Keeper lives on: {2}", Application.loadedLevelName, (bool)boot, (bool)keeper);
        Console.WriteLine("best score {0}", PlayerRecord.Instance.GetBestScore());

        StubHost.AddComponent<BlockPosConfig>(NewObject("BlockPosConfig"), c =>
        {
            c.mGameRightUpperObj = NewObject("GameRightUpper", GP.mMaxWorldXPos, 5);
            c.mGameLeftUpperObj = NewObject("GameLeftUpper", -GP.mMaxWorldXPos, 5);
            c.mPlayerTopMostPoint = NewObject("PlayerTopMost", 0, -1);
            c.mPlayerDownMostPoint = NewObject("PlayerDownMost", 0, -4);
        });
        StubHost.AddComponent<BlockManager>(NewObject("BlockManager"), m => m.mTrackStatusList = new bool[4]);
        // Because it is made with StubHost.Prefab, the block stays outside the scene: its own
        // BlockScript never wakes, and only the clones that Instantiate makes from it do.
        GameObject prefab = StubHost.Prefab("Block");
        prefab.AddComponent<Collider2D>();
        BlockScript block = prefab.AddComponent<BlockScript>();
        block.mSpriteImage = prefab.AddComponent<Image>();
        GameObject text = NewObject("Text");
        // As a child, the Text is copied into each clone, and Instantiate points the clone's mText
        // at that copy.
        text.transform.SetParent(prefab.transform);
        block.mText = text.AddComponent<Text>();
        StubHost.AddComponent<PrefabSpawner>(NewObject("PrefabSpawner"), s => s.prefabPoolConfigList = new List<PrefabSpawner.PrefabPoolConfig> { new PrefabSpawner.PrefabPoolConfig { prefabObj = prefab, initCount = 4 } });
        Transform cubeA = NewObject("CubeA").transform;
        Transform cubeB = NewObject("CubeB").transform;
        Transform target = NewObject("Target").transform;
        StubHost.AddComponent<Basics>(NewObject("Basics"), b =>
        {
            b.cubeA = cubeA;
            b.cubeB = cubeB;
        });
        StubHost.AddComponent<Sequences>(NewObject("Sequences"), s => s.target = target);

        // Each outer pass is 60 steps of the default 1/60 s, which is one second of Time.time.
        for (int second = 1; second <= 3; second++)
        {
            for (int frame = 0; frame < 60; frame++)
            {
                StubHost.RunFrame();
            }
            Console.WriteLine("{0} s: cubeA {1}, cubeB {2}, target {3} turned {4} scaled {5}", second, cubeA.position, cubeB.position, target.position, target.localEulerAngles, target.localScale);
        }
    }
}
