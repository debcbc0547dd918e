using System.IO;
using UnityEngine;

namespace GameTests
{
    /// <summary>Reads and writes the save files the way the game and its cloud stand-in do.</summary>
    static class Saves
    {
        public static string Disk(string data) { return Path.Combine(data, "0", "gamedata"); }
        public static string Cloud(string data) { return Path.Combine(data, "cloud", "savegame"); }

        public static PlayerData.SaveDataStructure Read(string file)
        {
            return Serialization.Deserialize<PlayerData.SaveDataStructure>(File.ReadAllBytes(file));
        }

        public static PlayerData.SaveDataStructure OnDisk(string data) { return Read(Disk(data)); }

        /// <summary>Writes the same save to disk and cloud.</summary>
        public static void WriteBoth(string data, PlayerData.SaveDataStructure save)
        {
            byte[] bytes = Serialization.SerializeToByteArray(save);
            File.WriteAllBytes(Disk(data), bytes);
            File.WriteAllBytes(Cloud(data), bytes);
        }

        /// <summary>A fresh launch on the folder, loading "Start" until the character is ready.</summary>
        public static void Relaunch(string data)
        {
            TestWorld.Start(data);
            Host.LoadScene("Start");
            Host.Frames(3);
        }
    }
}
