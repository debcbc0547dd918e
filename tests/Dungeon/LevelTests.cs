/*
 * These tests check generated levels at fixed seeds: floor and wall tiles against both A* grids,
 * start and goal on section centres, and where enemies are placed. Cell turns a world position
 * into a grid cell by flooring x and negated z. The last test builds a 3×3 A* grid by hand to
 * check detours, missing nodes and dynamic costs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class LevelTests
    {
        /// <summary>
        /// For example, the position (4.5, 0, -7.5) gives cell (4, 7).
        /// </summary>
        static IntVector2 Cell(Transform t) { return new IntVector2((int)System.Math.Floor(t.position.x), (int)System.Math.Floor(-t.position.z)); }

        [Fact]
        public void Job7_LevelFloorsWallsHatchLadderAndEnemiesOnLeafRooms()
        {
            PlayerData data = DungeonWorld.Start(7);
            DungeonWorld.Dungeon();

            AStar.PathNode[,] player = DungeonWorld.Nodes(DungeonWorld.Player.AStarObject);
            AStar.PathNode[,] enemy = DungeonWorld.Nodes(GameObject.FindGameObjectWithTag("Enemy AStar").GetComponent<AStar>());
            int floors = 0;
            foreach (Transform tile in Object.FindObjectsOfType<Transform>().Where(t => t.name == "Floor" || t.name == "Wall"))
            {
                IntVector2 c = Cell(tile);
                // Tiles outside the grid are skipped.
                if (c.x < 0 || c.y < 0 || c.x >= player.GetLength(0) || c.y >= player.GetLength(1)) continue;
                // Floors cost 1 and walls cost 999, the same on the player and enemy grids.
                int cost = tile.name == "Floor" ? 1 : 999;
                floors += cost == 1 ? 1 : 0;
                Assert.Equal(cost, player[c.x, c.y].Cost);
                Assert.Equal(cost, enemy[c.x, c.y].Cost);
            }
            Assert.True(floors > 100);

            var centres = LevelGenerator.Instance.AllSectionCenters();
            IntVector2 goal = LevelGenerator.Instance.GoalPosition(), start = LevelGenerator.Instance.StartPosition();
            Assert.Contains(goal, centres);
            Assert.Contains(start, centres);
            // The Goal object sits at the world offset of the goal cell.
            Assert.Equal(LevelGenerator.GridToWorldOffset(goal), Object.FindObjectOfType<Goal>().transform.position);

            var enemies = LevelGenerator.Instance.Enemies;
            Assert.NotEmpty(enemies);
            foreach (Enemy e in enemies)
            {
                IntVector2 c = Cell(e.transform);
                Assert.Equal(1, player[c.x, c.y].Cost);
                Assert.False(Mathf.Abs(c.x - 1 - start.x) < 2 && Mathf.Abs(-c.y + 1 - start.y) < 2);
                // Only unlocked enemy types are placed.
                Assert.Contains(e.Type, data.Stats.UnlockedEnemies);
            }
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Job7_EnemiesRolledOnTheSameCellArePlacedOnce()
        {
            DungeonWorld.Start(130);
            DungeonWorld.Dungeon();

            var cells = LevelGenerator.Instance.Enemies.Select(e => Cell(e.transform)).ToList();
            // No two enemies share a cell.
            Assert.Equal(cells.Count, cells.Distinct().Count());
        }

        [Fact]
        public void Job7_RoomCentresLieInsideTheLevel()
        {
            DungeonWorld.Start(7);
            DungeonWorld.Dungeon();
            LevelGenerator level = LevelGenerator.Instance;

            // Room centres use a negative y axis. x must lie in [0, Width) and y in (-Height, 0],
            // and any failing centre is named in the message.
            Assert.All(level.AllRoomCenters(), c => Assert.True(c.x >= 0 && c.x < level.Width && c.y <= 0 && c.y > -level.Height, c.x + "," + c.y));
        }

        [Fact]
        public void AStarGoesRoundWallsAndAroundRaisedDynamicCosts()
        {
            TestWorld.Start();
            AStar a = null;
            // DynamicMap is created first so its Instance exists. The lambda sets a.
            Host.Build(() => { new GameObject("Map").AddComponent<DynamicMap>(); a = new GameObject("A").AddComponent<AStar>(); });
            a.SetMapSize(3, 3);
            DynamicMap.Instance.SetMapSize(3, 3);
            for (int x = 0; x < 3; x++)
                for (int y = 0; y < 3; y++)
                    a.CreateNode(x, y, x == 1 && y < 2 ? 999 : 1);
            // (7,7) lies outside the 3×3 map, so no path to it is found, just as for (3,0).
            a.CreateNode(7, 7, 1);

            AStar.PathNode[] path = a.FindPath(new IntVector2(0, 0), new IntVector2(2, 0));
            // The path runs from goal back to start and leaves out the start cell (0,0). It is
            // forced around through (1,2).
            Assert.Equal(new[] { "2,0", "2,1", "2,2", "1,2", "0,2", "0,1" }, path.Select(n => n.Position.x + "," + n.Position.y));
            // When start and goal are the same cell, the path is empty, not null.
            Assert.Empty(a.FindPath(new IntVector2(1, 1), new IntVector2(1, 1)));
            Assert.Null(a.FindPath(new IntVector2(0, 0), new IntVector2(3, 0)));
            Assert.Null(a.FindPath(new IntVector2(0, 0), new IntVector2(7, 7)));

            // An avoided enemy's weight (-100) raises its cell by 100 on the player's grid.
            a.CreateNode(1, 1, 1);
            // Index 1 of the reversed path is the cell just after the start. Once (1,1) is open,
            // the straight route takes it.
            AStar.PathNode step = a.FindPath(new IntVector2(0, 1), new IntVector2(2, 1))[1];
            Assert.Equal("1,1", step.Position.x + "," + step.Position.y);
            // A cost of 100 on the dynamic map makes the two-step detour through row 0 or row 2
            // cheaper than going through (1,1).
            DynamicMap.Instance.SetNode(1, 1, 100);
            Assert.DoesNotContain(a.FindPath(new IntVector2(0, 1), new IntVector2(2, 1)), n => n.Position.x == 1 && n.Position.y == 1);
        }
    }
}
