/*
 * Tests the start menu and main menu: the coin store, death and restart, the audio toggle, the
 * about dialog and exit, and deleting saved data. Each test builds a world with TestWorld and
 * drives it through Host. It checks both the live objects and the save read back from disk with
 * Saves.OnDisk, and ends by requiring that Host logged no errors.
 */
using System.IO;
using System.Reflection;
using CompleteProject;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class MenuTests
    {
        [Fact]
        public void CoinStoreInitialisesAndOnlyAPaidPurchaseAddsCoins()
        {
            // A fresh process: the store's statics start empty.
            foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
                typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            string data = TestWorld.Start();
            Host.LoadScene("Start");
            Host.Frames(3);
            // The store's log lines are matched word for word here and below, so changing their
            // text breaks these checks.
            Assert.Contains("OnInitialized: PASS", Host.Log);
            PressChild(InGameUI.Instance, "Buttons/Shop");
            // Each shop button starts a purchase that the test store declines with
            // PaymentDeclined, so gold stays at the new character's 100.
            foreach (int coins in new[] { 100, 500, 1000 })
            {
                PressChild(InGameUI.Instance._shopCanvas.transform, coins + " coins");
                Assert.Contains("Purchasing product asychronously: 'coins_" + coins + "'", Host.Log);
                Assert.Contains("OnPurchaseFailed: FAIL. Product: 'coins_" + coins + "', PurchaseFailureReason: PaymentDeclined", Host.Log);
            }
            Assert.Equal(100, PlayerData.Instance.Inventory.Gold);

            // Gold is set to 10 so that the 500 coins of a paid purchase give a sum, 510, that can
            // only come from that purchase.
            PlayerData.Instance.Inventory.Values.Gold = 10;
            Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.SimulatePaidPurchase("coins_500"));
            Assert.Equal(510, PlayerData.Instance.Inventory.Gold);
            // The coin label and the save on disk must already show 510 with no frame having
            // passed.
            Assert.Equal("510", InGameUI.Instance._coinsText.text);
            Assert.Equal(510, Saves.OnDisk(data).InventoryValues.Gold);
            // An unknown product id adds nothing, so gold stays 510; its return value is not
            // checked.
            UnityPurchasing.SimulatePaidPurchase("coins_42");
            Assert.Equal(510, PlayerData.Instance.Inventory.Gold);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DeathPlaysDieSavesAndRestartsAtFirstLevelWithFullHealth()
        {
            string data = TestWorld.InDungeon();
            PlayerStats stats = PlayerData.Instance.Stats;
            // Level 5, the boss flag and 66 gold are set before death, so each value that is reset
            // or kept can be told apart afterwards.
            stats.DungeonLevel = 5;
            PlayerData.Instance.AboutToFightBoss = true;
            PlayerData.Instance.Inventory.Values.Gold = 66;
            Animation animator = Ui.Get<Animation>(PlayerAnimations.Instance, "_playerAnimator");
            // Dropping health to 0 must start orc_die at once and save straight away, as the gold
            // of 66 on disk shows.
            stats.CurrentHealth = 0f;
            Assert.True(animator.IsPlaying("orc_die"));
            Assert.Equal(66, Saves.OnDisk(data).InventoryValues.Gold);

            // Two and a half seconds of play, then two more frames, give the death sequence time
            // to end in a restart.
            Host.RunFor(2.5f);
            Host.Frames(2);
            Assert.Equal(1, stats.DungeonLevel);
            Assert.Equal("1 (1)", InGameUI.Instance._dungeonLevel.text);
            // The restart is at dungeon level 1 with full health, the boss flag cleared and an
            // enemy list present again.
            Assert.Equal(stats.RealMaxHealth, stats.CurrentHealth);
            Assert.False(PlayerData.Instance.AboutToFightBoss);
            Assert.NotNull(LevelGenerator.Instance.Enemies);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void MainMenuAudioAboutAndExit()
        {
            string data = TestWorld.InDungeon();
            InGameUI.Instance.OpenMainMenu();
            UIMainMenu menu = Object.FindObjectOfType<UIMainMenu>();
            Assert.Equal("Audio: on", menu._audioText.text);
            CharacterSFX sfx = Ui.Get<CharacterSFX>(PlayerAnimations.Instance, "_playerSfx");
            AudioSource source = Ui.Get<AudioSource>(sfx, "_audioSource");
            Assert.True(source.isPlaying && source.loop); // the walk loop
            // AudioToggle flips the setting, updates the label and stores it in PlayerPrefs under
            // "Audio" as 0 for off or 1 for on.
            menu.AudioToggle();
            Assert.Equal("Audio: off", menu._audioText.text);
            Assert.Equal(0, PlayerPrefs.GetInt("Audio"));
            // A frame passes before PlayDie; with audio off, the source must then be muted or
            // silent.
            Host.Frame();
            sfx.PlayDie();
            Assert.True(source.mute || !source.isPlaying);
            menu.AudioToggle();
            Assert.Equal("Audio: on", menu._audioText.text);
            Assert.Equal(1, PlayerPrefs.GetInt("Audio"));
            Host.Frame();
            // The walk loop is stopped first, so isPlaying afterwards can come only from PlayDie.
            source.Stop();
            sfx.PlayDie();
            Assert.True(source.isPlaying && !source.mute);

            menu.ShowAboutDialog();
            Assert.True(menu._aboutDialog.activeSelf);
            menu.CloseAboutDialog();
            Assert.False(menu._aboutDialog.activeSelf);

            // Gold of 77 is set just before ExitApp, so finding 77 on disk shows that exiting
            // saves.
            PlayerData.Instance.Inventory.Values.Gold = 77;
            menu.ExitApp();
            Assert.True(Host.QuitRequested);
            Assert.Equal(77, Saves.OnDisk(data).InventoryValues.Gold);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void DeletingDataAsksAndRestartsWithANewCharacter()
        {
            string data = TestWorld.Start();
            Host.LoadScene("Start");
            Host.Frames(3);
            // Declining the dialog must leave this 555 on disk, which shows that refusing deletes
            // nothing.
            PlayerData.Instance.Inventory.Gold = 555;
            InGameUI.Instance.OpenMainMenu();
            UIMainMenu menu = Object.FindObjectOfType<UIMainMenu>();
            menu.AskPermissionToDeleteData();
            Assert.True(menu._deleteDataDialog.activeSelf);
            menu.DeletePermissionDenied();
            Assert.False(menu._deleteDataDialog.activeSelf);
            Assert.Equal(555, Saves.OnDisk(data).InventoryValues.Gold);

            menu.AskPermissionToDeleteData();
            menu.DeletePermissionGranted();
            Host.Frames(2);
            // Granting removes the save folder "0" under the data folder and, within two frames,
            // returns to the first cutscene.
            Assert.False(Directory.Exists(Path.Combine(data, "0")));
            Assert.Equal("Cutscene0", Host.ActiveScene);
            Host.LoadScene("Start");
            Host.Frames(3);
            // The cloud save outlives the deleted disk save, so the game offers it; a new
            // character is made whichever is chosen.
            Assert.True(InGameUI.Instance._cloudLoadDialog.activeSelf);
            InGameUI.Instance.UseCloudGame();
            // Exactly one PlayerData must exist after the cloud choice, and it holds a new
            // character's 100 gold, not the deleted 555.
            Assert.Single(Object.FindObjectsOfType<PlayerData>());
            Assert.Equal(100, PlayerData.Instance.Inventory.Gold);
            Assert.Equal("100", InGameUI.Instance._coinsText.text);
            Assert.Equal(100, Saves.OnDisk(data).InventoryValues.Gold);
            Assert.Empty(Host.Errors);
        }
    }
}
