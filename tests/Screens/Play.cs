using Example;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>The game as the example starts it: a new character in the first dungeon level,
    /// the first-run hint already seen.</summary>
    static class Play
    {
        public static InGameUI Dungeon(int seed = 6)
        {
            TestWorld.Start();
            Random.InitState(seed);
            PlayerPrefs.SetInt("ShownHint1", 1);
            Host.LoadScene("Start");
            Host.Frames(40);
            return InGameUI.Instance;
        }

        public static T Item<T>(int grade = 1) where T : InventoryItem, new()
        {
            T item = new T();
            item.Init(1, grade);
            return item;
        }

        public static T Field<T>(object target, string field) { return Ui.Get<T>(target, field); }
    }
}
