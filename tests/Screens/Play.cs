using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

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

        /// <summary>Presses a button the user sees.</summary>
        public static void Press(Transform button)
        {
            Assert.True(button.gameObject.activeInHierarchy, button.name + " is not shown");
            button.GetComponent<Button>().onClick.Invoke();
        }

        /// <summary>Presses the button a script's GameObject field holds.</summary>
        public static void Press(object script, string field) { Press(Field<GameObject>(script, field).transform); }

        /// <summary>Presses the button named by its path under the object.</summary>
        public static void PressChild(Component parent, string path) { Press(parent.transform.Find(path)); }
    }
}
