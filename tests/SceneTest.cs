using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The engine's time, the singletons and the save file's folder are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Each test starts in an empty folder, so it starts without a save file.</summary>
    public abstract class SceneTest : IDisposable
    {
        private readonly string startFolder = Directory.GetCurrentDirectory();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        protected SceneTest()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            Time.timeScale = 1f;
        }

        /// <summary>Runs commands as a player types them; each must be carried out.</summary>
        protected static void Run(Scene scene, params string[] commands)
        {
            foreach (var command in commands)
                Assert.StartsWith("time scale", scene.Run(command));
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(startFolder);
            Directory.Delete(folder, true);
        }
    }
}
