using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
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
    }
}
