using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WalkTests
    {
        [Fact]
        public void Job8_PlayerWalksToTheHatchAndTheNextLevelLoads()
        {
            PlayerData data = DungeonWorld.Start(8);
            DungeonWorld.Dungeon();
            DungeonWorld.ClearEnemies();
            Assert.Equal(1, data.Stats.DungeonLevel);

            DungeonWorld.RunUntil(() => data.Stats.DungeonLevel == 2);

            Assert.Equal(2, data.Stats.DungeonLevel);
            Assert.Equal(10, data.Stats.CurrentExperience);
            Assert.StartsWith("2 ", Ui.Get<Text>(InGameUI.Instance, "_dungeonLevel").text);
            Assert.Empty(Host.Errors);
        }
    }
}
