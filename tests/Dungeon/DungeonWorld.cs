using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;

namespace GameTests
{
    /// <summary>A new character in the example's Start scene, then its first dungeon level built.</summary>
    static class DungeonWorld
    {
        public static PlayerData Start(int seed)
        {
            TestWorld.Start();
            Random.InitState(seed);
            Host.LoadScene("Start");
            Host.Frames(3);
            return PlayerData.Instance;
        }

        public static void Dungeon()
        {
            for (int i = 0; i < 100 && (Host.ActiveScene != Scenes.Dungeon || LevelGenerator.Instance == null || LevelGenerator.Instance.Enemies == null); i++)
                Host.Frame();
        }

        /// <summary>Runs frames (the user pressing OK on any dialog that pauses the game) until done or
        /// the given game seconds have passed.</summary>
        public static void RunUntil(System.Func<bool> done, float seconds = 300f)
        {
            float end = Time.time + seconds;
            for (int i = 0; i < 20000 && !done() && Time.time < end; i++)
            {
                if (InGameUI.Instance._dialogContainer.activeSelf) Scenes.DialogOk.onClick.Invoke();
                Host.Frame();
            }
        }

        public static void Run(float seconds) { RunUntil(() => false, seconds); }

        /// <summary>Takes every enemy off the level, as if none had been placed.</summary>
        public static void ClearEnemies()
        {
            foreach (Enemy e in LevelGenerator.Instance.Enemies)
                Object.Destroy(e.gameObject);
            LevelGenerator.Instance.Enemies = new List<Enemy>();
        }

        /// <summary>Keeps only the first enemies, one per given distance, each put on its own floor cell
        /// that many steps from the player's start cell; returns them.</summary>
        public static Enemy[] EnemiesNearStart(params int[] steps)
        {
            Enemy[] keep = LevelGenerator.Instance.Enemies.Take(steps.Length).ToArray();
            LevelGenerator.Instance.Enemies.RemoveRange(0, steps.Length);
            ClearEnemies();
            LevelGenerator.Instance.Enemies.AddRange(keep);
            IntVector2 s = LevelGenerator.Instance.StartPosition();
            List<AStar.PathNode> used = new List<AStar.PathNode>();
            for (int i = 0; i < steps.Length; i++)
            {
                AStar.PathNode n = Nodes(Player.AStarObject).Cast<AStar.PathNode>().First(c => c != null && c.Cost == 1 && !used.Contains(c)
                    && System.Math.Abs(c.Position.x - s.x) + System.Math.Abs(c.Position.y + s.y) == steps[i]);
                used.Add(n);
                keep[i].transform.position = new Vector3(n.Position.x + 0.5f, 0f, -n.Position.y - 0.5f);
            }
            return keep;
        }

        public static Enemy OneEnemyNearStart(int steps) { return EnemiesNearStart(steps)[0]; }

        public static AStar.PathNode[,] Nodes(AStar a) { return Ui.Get<AStar.PathNode[,]>(a, "_nodes"); }

        public static PathFinderController Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<PathFinderController>(); } }

        public static List<string> Texts() { return Object.FindObjectsOfType<Text>().Where(t => t.IsActive()).Select(t => t.text).ToList(); }
    }
}
