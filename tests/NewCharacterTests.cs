/*
 * Loads the Start scene with no save present and checks the result. It expects a character with
 * 100 gold, one potion and a Shank in the right hand, plus a gamedata file under folder 0 of the
 * data path.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class NewCharacterTests
    {
        [Fact]
        public void StartSceneWithoutSaveCreatesAndSavesNewCharacter()
        {
            string data = TestWorld.Start();
            Host.LoadScene("Start");
            Host.Frames(3);

            PlayerInventory inventory = PlayerData.Instance.Inventory;
            Assert.Equal(100, inventory.Gold);
            Assert.Equal(1, inventory.HealthPotions);
            Assert.IsType<Shank>(inventory.RightHandItem);
            Assert.True(File.Exists(Path.Combine(data, "0", "gamedata")));
            Assert.Empty(Host.Errors);
        }
    }
}
