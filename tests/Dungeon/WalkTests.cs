/*
 * Tests the player's automatic walking in the dungeon. Reaching the hatch loads level 2. The first
 * goal is the nearest section centre. Enemy behaviour values decide whether the player walks to an
 * enemy, and an avoided enemy raises the path cost around its cell.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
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
            // Reaching level 2 is expected to award 10 experience.
            Assert.Equal(10, data.Stats.CurrentExperience);
            Assert.StartsWith("2 ", Ui.Get<Text>(InGameUI.Instance, "_dungeonLevel").text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Job8_PlayerFirstHeadsForTheSectionCentreNearestItsStart()
        {
            DungeonWorld.Start(8);
            DungeonWorld.Dungeon();
            IntVector2 s = LevelGenerator.Instance.StartPosition(), goal = DungeonWorld.Player.GoalPosition;

            // This is the Manhattan distance to each section centre. A distance of 0, the start's
            // own centre, is excluded before the minimum is taken.
            int nearest = LevelGenerator.Instance.AllSectionCenters().Select(c => Mathf.Abs(c.x - s.x) + Mathf.Abs(c.y - s.y)).Where(d => d > 0).Min();
            // The goal's y is negated before its distance from the start is taken.
            Assert.Equal(nearest, Mathf.Abs(goal.x - s.x) + Mathf.Abs(-goal.y - s.y));
        }

        [Theory]
        [InlineData(1f, true)]
        [InlineData(-1f, false)]
        public void Job8_EnemySetToAttackIsWalkedToOneSetToAvoidIsNot(float behaviour, bool chased)
        {
            PlayerData data = DungeonWorld.Start(8);
            DungeonWorld.Dungeon();
            Enemy e = DungeonWorld.OneEnemyNearStart(3);
            // A value of 1 marks the enemy type for attack, and -1 marks it for avoidance.
            data.Behaviour.BehaviourValues[e.Type] = behaviour;
            PathFinderController player = DungeonWorld.Player;

            bool walkedTo = false;
            // walkedTo latches through |=, so a single frame in which the goal matches the enemy's
            // cell counts even if the goal moves on later.
            DungeonWorld.RunUntil(() => walkedTo |= e._pathFinder.enabled && player.GoalPosition.Equals(e._pathFinder.CurrentPosition), 8f);

            Assert.Equal(chased, walkedTo);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Job8_AChasingEnemySetToAvoidRaisesThePlayersCostOfItsCellAndTheEightAround()
        {
            PlayerData data = DungeonWorld.Start(8);
            DungeonWorld.Dungeon();
            Enemy e = DungeonWorld.OneEnemyNearStart(3);
            data.Behaviour.BehaviourValues[e.Type] = -1f;

            DungeonWorld.RunUntil(() => e._pathFinder.IsMoving, 8f);

            IntVector2 c = e._pathFinder.CurrentPosition;
            // The enemy's own cell and all eight cells around it must cost 100 each.
            for (int x = -1; x <= 1; x++)
                for (int y = -1; y <= 1; y++)
                    Assert.Equal(100, DynamicMap.Instance.GetCost(c.x + x, c.y + y));
        }
    }
}
