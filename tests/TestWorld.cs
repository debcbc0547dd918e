using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>A fresh application start on an empty data folder, with the example's scenes and
    /// prefabs registered.</summary>
    public static class TestWorld
    {
        public static string Start(string dataPath = null)
        {
            dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "cyborc-tests", Guid.NewGuid().ToString("N"));
            Host.Print = false;
            Host.NewWorld(dataPath);
            Scenes.Register();
            return dataPath;
        }

        /// <summary>A first launch played into the first dungeon level, the intro hint already seen
        /// (so no dialog pauses the game).</summary>
        public static string InDungeon(int seed = 1)
        {
            string data = Start();
            UnityEngine.Random.InitState(seed);
            PlayerPrefs.SetInt("ShownHint1", 1);
            Host.LoadScene("Start");
            Host.Frames(43);
            return data;
        }
    }
}
