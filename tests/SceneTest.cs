using System;
using System.IO;
using UnityEngine;
using Xunit;

// The Unity stand-in keeps one scene and one clock, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pelvitor.Tests
{
    /// <summary>
    /// Each test starts a new run of the stand-in, with an empty PlayerPrefs folder of its own.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        string mPrefsFolder = Directory.CreateTempSubdirectory().FullName;

        protected SceneTest()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", mPrefsFolder);
            StubHost.NewRun();
        }

        public void Dispose()
        {
            Directory.Delete(mPrefsFolder, true);
        }

        protected static T Add<T>(string name, Action<T> setup = null) where T : Component
        {
            return StubHost.AddComponent(new GameObject(name), setup);
        }

        protected static void RunSeconds(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                StubHost.RunFrame();
            }
        }

        protected static void AssertNear(Vector3 expected, Vector3 actual)
        {
            Assert.Equal(expected.x, actual.x, 0.01);
            Assert.Equal(expected.y, actual.y, 0.01);
            Assert.Equal(expected.z, actual.z, 0.01);
        }
    }
}
