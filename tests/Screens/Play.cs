using Example;
using UnityEngine;

namespace GameTests
{
    /// <summary>The game as the example starts it: a new character in the first dungeon level.</summary>
    static class Play
    {
        public static InGameUI Dungeon(int seed = 6)
        {
            TestWorld.InDungeon(seed);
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
