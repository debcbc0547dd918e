/*
 * These tests check the time-away reward and the timewarp through scene launches on a data folder
 * made by TestWorld. Most tests launch once, edit the save that was written, and launch again on
 * the same folder so the game loads the edited values. Saves.WriteBoth writes the edit to the disk
 * and cloud copies, and it must come before the second TestWorld.Start and scene load. The checks
 * read the HUD text fields, Time.timeScale and the save as reread from disk, and each test ends
 * with no logged errors.
 */
using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class TimeTests
    {
        /// <summary>
        /// The columns are seconds away, stored warp time, stored warps, then the expected warps,
        /// coins text, warp time and dialog. In the third row, 3000 s away plus 3000 s already
        /// stored makes 6000 s: one hour earns one warp (1 to 2) and leaves the expected 2400. A
        /// negative value puts the timestamp in the future, and the warps, dialog and reward stay
        /// unchanged.
        /// </summary>
        [Theory]
        [InlineData(7200, 0, 1, 3, 120, 0, "You have been away for 2 hours and the cyborc has earned you 2 timewarps and 20 coins!")]
        [InlineData(180000, 0, 4, 5, 200, 0, "The cyborc has earned you timewarps and coins while you were away, but you cannot have any more timewarps! Use up some to receive more.")]
        [InlineData(3000, 3000, 1, 2, 110, 2400, "You have been away for 1 hour and the cyborc has earned you 1 timewarp and 10 coins!")]
        [InlineData(-3600, 0, 1, 1, 100, 0, null)]
        public void TimeAwayFromTheServerGivesWarpsAndCoins(int secondsAway, int warpTime, int warps, int warpsAfter, int goldAfter, int warpTimeAfter, string dialog)
        {
            // The first launch gives the folder a save to edit.
            string data = TestWorld.Start();
            Host.LoadScene("Start");
            Host.Frames(3);
            PlayerData.SaveDataStructure save = Saves.OnDisk(data);
            // The timestamp moves back by secondsAway, so 7200 reads as two hours ago.
            save.Timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - secondsAway;
            save.StatsValues.WarpTime = warpTime;
            save.StatsValues.AmtTimewarps = warps;
            Saves.WriteBoth(data, save);

            // The second launch on the same folder loads the edited save.
            TestWorld.Start(data);
            // A fixed seed makes the random outcomes of this launch repeatable.
            UnityEngine.Random.InitState(1);
            // This is set before the scene loads so the dialog check below depends only on the
            // reward.
            PlayerPrefs.SetInt("ShownHint1", 1);
            Host.LoadScene("Start");
            Host.RunFor(8f, 0.05f, 400);
            InGameUI ui = InGameUI.Instance;
            // The dialog must be open exactly when the row expects a message.
            Assert.Equal(dialog != null, ui._dialogContainer.activeSelf);
            if (dialog != null) Assert.Equal(dialog, ui._dialogText.text);
            Assert.Equal(warpsAfter.ToString(), ui._timewarpText.text);
            if (dialog == null) Assert.InRange(PlayerData.Instance.Inventory.Gold, 100, 109); // loot only, no reward
            else Assert.Equal(goldAfter.ToString(), ui._coinsText.text);
            // Gold in memory must match gold on disk, which shows the reward was saved.
            Assert.Equal(PlayerData.Instance.Inventory.Gold, Saves.OnDisk(data).InventoryValues.Gold);
            Assert.Equal(warpsAfter, Saves.OnDisk(data).StatsValues.AmtTimewarps);
            // The stored warp time may be up to five above the expected remainder.
            Assert.InRange(Saves.OnDisk(data).StatsValues.WarpTime, warpTimeAfter, warpTimeAfter + 5);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TimeAwayCountsFromTheSaveChosenAfterTheServerAnswered()
        {
            // This test needs two copies that differ, so the cloud copy gets its own write.
            string data = TestWorld.InDungeon();
            PlayerData.SaveDataStructure save = Saves.OnDisk(data);
            save.Timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 7200;
            Saves.WriteBoth(data, save);
            // This change comes after WriteBoth, so only the cloud copy gets TotalExperience 1.
            // Both copies keep the same timestamp.
            save.StatsValues.TotalExperience = 1;
            File.WriteAllBytes(Saves.Cloud(data), Serialization.SerializeToByteArray(save));

            Saves.Relaunch(data);
            Host.RunFor(8f);
            InGameUI ui = InGameUI.Instance;
            // Because the copies differ, the game asks which one to load before it gives any
            // reward.
            Assert.True(ui._cloudLoadDialog.activeSelf);
            ui.UseDiskGame();
            Host.RunFor(8f, 0.05f, 400);
            // Two hours are reported from the timestamp of the disk save, which was chosen after
            // the dialog.
            Assert.Equal("You have been away for 2 hours and the cyborc has earned you 2 timewarps and 20 coins!", ui._dialogText.text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TimewarpRuns720GameSecondsAt20TimesThenSaves()
        {
            string data = TestWorld.Start();
            PlayerPrefs.SetInt("ShownHint1", 1);
            // PlayerData and the HUD are built directly here, without loading the Start scene.
            Host.Build(() => { new GameObject("PlayerData").AddComponent<PlayerData>(); Scenes.Hud(); });
            Host.Frames(3);
            InGameUI ui = InGameUI.Instance;
            // A fresh character starts with one warp.
            Assert.Equal("1", ui._timewarpText.text);

            // Using a warp sets the speed to 20 and takes away the warp.
            ui.UseTimewarp();
            Assert.Equal(20f, Time.timeScale);
            Assert.Equal("0", ui._timewarpText.text);
            // The lower count is saved right away.
            Assert.Equal(0, Saves.OnDisk(data).StatsValues.AmtTimewarps);
            Host.Frames(10);
            Assert.True(ui._warpTimeContainer.activeSelf);
            // After ten frames the bar has started to drain but is not yet below 90%.
            Assert.InRange(ui._timewarpBar.fillAmount, 0.9f, 0.99f);
            // The warp is still running at 705 s and has ended 10 s later, which brackets the 720
            // game seconds.
            Host.RunFor(705f);
            Assert.Equal(20f, Time.timeScale);
            Host.RunFor(10f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(ui._warpTimeContainer.activeSelf);
            PlayerStats.ValuesContainer saved = Saves.OnDisk(data).StatsValues;
            Assert.True(saved.WarptimeInUse <= 0f);
            Assert.False(saved.IsTimewarping);

            // With no warps left, a second use leaves the speed and the HUD unchanged.
            ui.UseTimewarp();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(ui._warpTimeContainer.activeSelf);
            Assert.Equal("0", ui._timewarpText.text);
            Assert.Empty(Host.Errors);
        }
        [Fact]
        public void AWarpCutShortByQuittingGoesOnAtTheNextLaunch()
        {
            string data = TestWorld.Start();
            Host.LoadScene("Start");
            Host.Frames(3);
            PlayerData.SaveDataStructure save = Saves.OnDisk(data);
            // This saves an unfinished warp with 100 s left, as if the game had quit mid-warp.
            save.StatsValues.WarptimeInUse = 100f;
            save.StatsValues.IsTimewarping = true;
            Saves.WriteBoth(data, save);

            TestWorld.Start(data);
            PlayerPrefs.SetInt("ShownHint1", 1);
            Host.Build(() => { new GameObject("PlayerData").AddComponent<PlayerData>(); Scenes.Hud(); });
            Host.Frames(3);
            // The next launch picks the warp back up at speed 20.
            Assert.Equal(20f, Time.timeScale);
            Assert.True(InGameUI.Instance._warpTimeContainer.activeSelf);
            // Running 110 s is longer than the 100 s left, so the warp ends and the flag is
            // cleared in the save.
            Host.RunFor(110f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Saves.OnDisk(data).StatsValues.IsTimewarping);
            Assert.Empty(Host.Errors);
        }
    }
}
