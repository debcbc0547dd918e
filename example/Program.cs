// The start: plays the engine's part. It picks the data folder, registers the scenes and
// prefabs, loads "Show First Cutscene" and runs frames for the game seconds given, printing the
// game's log. It plays the user only where the game waits for one: the cutscene's Next button and
// the OK of a dialog that pauses the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Game seconds per simulated frame, which makes 20 frames per game second.
        /// </summary>
        public const float FrameSeconds = 0.05f;

        public static int Main(string[] args)
        {
            // The first argument is the number of game seconds to run, parsed with the invariant
            // culture so a decimal point reads the same on any machine; the default is 600.
            float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 600f;
            // The second argument is the data folder; the default is a "cyborc-example" folder
            // under the system temp path.
            string folder = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "cyborc-example");

            // The world comes first, then the scenes (whose registration also registers the
            // prefabs), and only then the first scene load.
            Host.NewWorld(folder);
            Scenes.Register();
            Host.LoadScene("Show First Cutscene");
            // Run once before the loop so the first scene is reported before any frame.
            Watch();

            // The cap is four times the frames the requested game time needs, plus 10000: 600
            // seconds gives 12000 × 4 + 10000 = 58000. It ends the run even if Time.time stops
            // advancing.
            long maxFrames = (long)(seconds / FrameSeconds) * 4 + 10000;
            // The loop stops at whichever comes first: the frame cap, the requested game time, or
            // a quit request.
            for (long frame = 0; frame < maxFrames && Time.time < seconds && !Host.QuitRequested; frame++)
            {
                Host.Frame(FrameSeconds);
                // Watch runs before PlayUser, so each frame's output is printed before the
                // simulated user reacts to it.
                Watch();
                PlayUser();
            }

            PrintSummary();
            // The exit code is 1 if any error was recorded and 0 otherwise.
            return Host.Errors.Count == 0 ? 0 : 1;
        }

        /// <summary>Presses what the game waits on: the cutscene's Next button once each time it
        /// shows, and the OK of a dialog that pauses the game.</summary>
        static bool s_NextShown;

        public static void PlayUser()
        {
            // s_NextShown holds the previous frame's visibility, so pressNext is true only on the
            // frame the button goes from hidden to shown; a Next button that stays visible is
            // pressed once.
            bool nextShown = Scenes.CutsceneNext != null && Scenes.CutsceneNext.gameObject.activeInHierarchy;
            bool pressNext = nextShown && !s_NextShown;
            s_NextShown = nextShown;
            if (pressNext)
            {
                // The subtitle is logged before the press, so the log line holds the text the user
                // was reading.
                Debug.Log("[user] Next: " + Ui.Get<Text>(UnityEngine.Object.FindObjectOfType<CutsceneHandler>(), "_subtitlesText").text);
                Scenes.CutsceneNext.onClick.Invoke();
            }
            // OK, unlike Next, is pressed on every frame its dialog is active.
            if (Scenes.DialogOk != null && Scenes.DialogOk.gameObject.activeInHierarchy)
            {
                Debug.Log("[user] OK: " + InGameUI.Instance._dialogText.text);
                Scenes.DialogOk.onClick.Invoke();
            }
        }

        /// <summary>
        /// These fields carry what Watch has already printed from one call to the next.
        /// </summary>
        static string s_Scene = string.Empty;
        static List<Enemy> s_Enemies;
        static readonly HashSet<GameObject> s_Texts = new HashSet<GameObject>();
        static float s_NextPosition;
        static string s_Progress;

        /// <summary>Prints what the screen would show: scene loads, the level built, the texts that
        /// rise over the fighters, and now and then where the player walks.</summary>
        static void Watch()
        {
            if (Host.ActiveScene != s_Scene)
            {
                s_Scene = Host.ActiveScene;
                Console.WriteLine("[scene] " + s_Scene);
            }
            // The check compares by reference, so the line prints once for each new enemy list,
            // not when enemies in the same list die.
            if (LevelGenerator.Instance != null && LevelGenerator.Instance.Enemies != null && LevelGenerator.Instance.Enemies != s_Enemies)
            {
                s_Enemies = LevelGenerator.Instance.Enemies;
                Console.WriteLine("[level] dungeon level " + PlayerData.Instance.Stats.DungeonLevel + ": " + LevelGenerator.Instance.AllSectionCenters().Count
                    + " sections, " + s_Enemies.Count + " enemies (" + string.Join(", ", s_Enemies.Select(e => e.Name)) + ")");
            }
            if (UIWorldCanvas.Instance != null)
            {
                // HashSet.Add returns false for a text already seen, so each floating text prints
                // once, when it first appears.
                foreach (Transform text in UIWorldCanvas.Instance.transform)
                    if (s_Texts.Add(text.gameObject)) Console.WriteLine("[screen] " + text.GetComponent<Text>().text);
                // Unity's == treats a destroyed object as null, so this drops texts that are gone
                // and keeps the set from growing.
                s_Texts.RemoveWhere(go => go == null);
            }
            PlayerData data = PlayerData.Instance;
            if (data != null && data.Stats != null && data.Inventory != null)
            {
                string progress = "character level " + data.Stats.CurrentLevel + ", experience " + data.Stats.CurrentExperience + ", kills " + data.Stats.MonstersKilled
                    + ", bosses " + data.Stats.BossesKilled + ", gold " + data.Inventory.Gold + ", items " + data.Inventory.InventoryItems.Count;
                // The line is printed only when some counter has changed since the last print.
                if (progress != s_Progress) Console.WriteLine("[progress] " + (s_Progress = progress));
            }
            PlayerAnimations player = PlayerAnimations.Instance;
            // s_NextPosition starts at zero, so the first position prints as soon as a player
            // exists, and then every 15 game seconds.
            if (player != null && Time.time >= s_NextPosition)
            {
                s_NextPosition = Time.time + 15f;
                Vector3 p = player.transform.position;
                // Only x and z are printed, the ground-plane position.
                Console.WriteLine("[player] at (" + p.x.ToString("F1", CultureInfo.InvariantCulture) + ", " + p.z.ToString("F1", CultureInfo.InvariantCulture)
                    + "), health " + PlayerData.Instance.Stats.CurrentHealth.ToString("F0", CultureInfo.InvariantCulture) + "/" + PlayerData.Instance.Stats.RealMaxHealth);
            }
        }

        static string Item(InventoryItem item)
        {
            // "-" marks an empty slot; otherwise the output is the name followed by the grade in
            // parentheses, e.g. "Axe (Magic)".
            return item == null ? "-" : item.Name + " (" + item.Grade + ")";
        }

        static void PrintSummary()
        {
            Console.WriteLine();
            Console.WriteLine("=== Summary after " + Time.time.ToString("F0", CultureInfo.InvariantCulture) + " game seconds (" + Host.FrameCount + " frames), scene \"" + Host.ActiveScene + "\" ===");
            PlayerData data = PlayerData.Instance;
            // Without a loaded character, only the header line is printed.
            if (data == null || data.Stats == null)
            {
                Console.WriteLine("No character loaded.");
                return;
            }
            PlayerStats stats = data.Stats;
            PlayerInventory inventory = data.Inventory;
            Console.WriteLine("Character level: " + stats.CurrentLevel + ", experience " + stats.CurrentExperience + "/" + stats.ExperienceForNextLevel);
            Console.WriteLine("Dungeon level: " + stats.DungeonLevel + ", highest " + stats.HighestDungeonLevel + ", difficulty " + stats.DifficultyLevel);
            Console.WriteLine("Gold: " + inventory.Gold + ", band-aids: " + inventory.HealthPotions + ", time warps: " + stats.AmtTimewarps);
            Console.WriteLine("Items carried (" + inventory.InventoryItems.Count + "): " + string.Join(", ", inventory.InventoryItems.Select(Item)));
            Console.WriteLine("Equipped: right hand " + Item(inventory.RightHandItem) + ", left hand " + Item(inventory.LeftHandItem) + ", torso " + Item(inventory.TorsoItem)
                + ", implants " + string.Join(", ", inventory.Implants.Select(Item)));
            Console.WriteLine("Monsters killed: " + stats.MonstersKilled + ", bosses killed: " + stats.BossesKilled);
            Console.WriteLine("Exceptions: " + Host.Errors.Count);
        }
    }
}
