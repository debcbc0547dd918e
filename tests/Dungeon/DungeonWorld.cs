using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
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

        /// <summary>Keeps only the first enemy and puts it on a floor cell the given steps from the
        /// player's start cell; returns it.</summary>
        public static Enemy OneEnemyNearStart(int steps)
        {
            Enemy keep = LevelGenerator.Instance.Enemies[0];
            LevelGenerator.Instance.Enemies.RemoveAt(0);
            ClearEnemies();
            LevelGenerator.Instance.Enemies.Add(keep);
            IntVector2 s = LevelGenerator.Instance.StartPosition();
            AStar.PathNode[,] nodes = Nodes(Player.AStarObject);
            foreach (AStar.PathNode n in nodes)
                if (n != null && n.Cost == 1 && System.Math.Abs(n.Position.x - s.x) + System.Math.Abs(n.Position.y + s.y) == steps)
                {
                    keep.transform.position = new Vector3(n.Position.x + 0.5f, 0f, -n.Position.y - 0.5f);
                    break;
                }
            return keep;
        }

        public static AStar.PathNode[,] Nodes(AStar a) { return Ui.Get<AStar.PathNode[,]>(a, "_nodes"); }

        public static PathFinderController Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<PathFinderController>(); } }

        public static List<string> Texts() { return Object.FindObjectsOfType<Text>().Where(t => t.IsActive()).Select(t => t.text).ToList(); }
    }
}
