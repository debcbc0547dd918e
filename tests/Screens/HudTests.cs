/*
 * One long test of the in-game HUD. It covers the level label and boss bar, the coin and potion
 * counts, each screen's open and close buttons, and the plus signs for unspent points or new
 * content. It also covers the dialog that stops time, the health bar during regeneration, and the
 * announcer queue. The sections share one world and build on each other's state, so their order
 * matters.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class HudTests
    {
        [Fact]
        public void HudShowsProgressCountsAnnouncesPausesAndFollowsHealth()
        {
            InGameUI ui = Dungeon();
            PlayerStats stats = PlayerData.Instance.Stats;
            Assert.Equal("1 (1)", ui._dungeonLevel.text);
            // The boss bar starts at 1/13.
            Assert.Equal(1f / 13f, ui._bossBar.fillAmount, 4);
            Assert.Equal(new[] { "100", "1" }, new[] { ui._coinsText.text, ui._healthPotionsText.text });
            foreach (GameObject screen in new[] { ui._inventoryObject, ui._skillsObject, ui._behaviourObject, ui._statsConfigObject, ui._shopCanvas })
            {
                // Each screen's button is found under Buttons by the screen's own name, and
                // pressing the screen's Close child must hide it again.
                PressChild(ui, "Buttons/" + screen.name);
                PressChild(screen.transform, "Close");
                Assert.False(screen.activeSelf);
            }
            // Opening the inventory and behaviour screens and then closing everything clears all
            // three plus signs before new content is added.
            ui.OpenInventory();
            ui.OpenNeuralNet();
            ui.CloseAll();
            Assert.Equal(new[] { false, false, false }, new[] { ui._plusSignSkills.activeSelf, ui._plusSignInventory.activeSelf, ui._plusSignBehavior.activeSelf });

            stats.AssignExperience(10);
            PlayerData.Instance.Inventory.Gold = 42;
            PlayerData.Instance.Skills.UnusedSkillPoints = 1;
            PlayerData.Instance.Inventory.AddToInventory(Item<Buckler>());
            // Unlocks the first type from 0 to 3 that is not yet unlocked, so the behaviour plus
            // sign has something new to flag.
            stats.UnlockEnemy(System.Linq.Enumerable.First(new[] { 0, 1, 2, 3 }, t => !stats.UnlockedEnemies.Contains(t)));
            // 10 of the 50 experience a first level needs fills the bar to 0.2.
            Assert.Equal(0.2f, ui._xpBar.fillAmount, 4);
            Assert.Equal("42", ui._coinsText.text);
            Assert.True(ui._plusSignSkills.activeSelf && ui._plusSignInventory.activeSelf && ui._plusSignBehavior.activeSelf);

            stats.BossesKilled = 2;
            stats.DifficultyLevel = 1;
            ui.CloseAll();
            // The label is refreshed by CloseAll. Two bosses killed at difficulty 1 give "27 (2)".
            Assert.Equal("27 (2)", ui._dungeonLevel.text);
            stats.BossesKilled = 4;
            PlayerData.Instance.AboutToFightBoss = true;
            ui.CloseAll();
            // Four kills with a boss fight pending give "66.6 (2)" and a full boss bar.
            Assert.Equal("66.6 (2)", ui._dungeonLevel.text);
            Assert.Equal(1f, ui._bossBar.fillAmount);
            PlayerData.Instance.AboutToFightBoss = false;

            ui.OpenInventory();
            ui.OpenSkills();
            // Opening skills replaces the inventory screen. CloseAll then hides both the skills
            // screen and the shared close button.
            Assert.False(ui._inventoryObject.activeSelf);
            Assert.True(ui._skillsObject.activeSelf && ui._uiCloseButton.activeSelf);
            ui.CloseAll();
            Assert.False(ui._skillsObject.activeSelf || ui._uiCloseButton.activeSelf);

            ui.OpenDialog("Hello");
            // The dialog sets the time scale to 0, and its OK button restores it to 1.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Hello", ui._dialogText.text);
            Scenes.DialogOk.onClick.Invoke();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(ui._dialogContainer.activeSelf);

            Image bar = Object.FindObjectOfType<UIHealthBar>().GetComponent<Image>();
            stats.CurrentHealth = 50;
            Assert.Equal(0.5f, bar.fillAmount);
            stats.HealthRegeneration = 2;
            // Just over one second of regeneration at 2 takes health from 50 to 52. The bar moves
            // from 0.5 to 0.52, which implies a maximum of 100.
            Host.RunFor(1.02f);
            Assert.Equal(52f, stats.CurrentHealth);
            Assert.Equal(0.52f, bar.fillAmount, 4);

            List<string> shown = new List<string>();
            string[] all = { "one", "two", "three", "four", "five" };
            foreach (string message in all) ui.ShowAnnouncerText(message);
            // The announcer shows one more letter each frame: "o" at once and "on" after a frame.
            Assert.Equal("o", ui._announcerText.text);
            Host.Frame();
            Assert.Equal("on", ui._announcerText.text);
            // At most 400 frames run while the announcer is visible, and each distinct text seen
            // is recorded.
            for (int i = 0; i < 400 && ui._announcerText.gameObject.activeSelf; i++)
            {
                if (!shown.Contains(ui._announcerText.text)) shown.Add(ui._announcerText.text);
                Host.Frame();
            }
            // Of the five queued messages, exactly the first four are expected to appear in full,
            // in order.
            Assert.Equal(new[] { "one", "two", "three", "four" }, shown.FindAll(s => System.Array.IndexOf(all, s) >= 0));
            Assert.Empty(Host.Errors);
        }
    }
}
