/*
 * Sets player stats directly, opens the stats screen and compares every shown text and the colour
 * that marks a stat at its limit. It then changes stats and equipment and reopens the screen to
 * check that it refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class StatsTests
    {
        [Fact]
        public void StatsScreenShowsComputedStatsAndMaxedOnesInColour()
        {
            InGameUI ui = Dungeon();
            PlayerStats stats = PlayerData.Instance.Stats;
            stats.HealthStat = 2;
            stats.HealthRegeneration = 0.5f;
            // Hit chance and fire resistance of 0.9 are both shown as 80% in the maxed colour, so
            // both are held at 80%, while bio resistance at 30% stays white.
            stats.ToHit = 0.9f;
            stats.ResistanceFire = 0.9f;
            stats.ResistanceBio = 0.3f;
            stats.LifeLeech = 0.1f;
            stats.Armor = 0.25f;
            stats.DifficultyLevel = 1;
            stats.BossesKilled = 2;
            ui.OpenStatsConfig();
            UIStatsConfig screen = ui._statsConfigObject.GetComponent<UIStatsConfig>();
            Host.Frame();
            stats.MonstersKilled = 7;

            Text[] texts = { screen._healthText, screen._regenText, screen._aspeedText, screen._lifeLeechText, screen._damageReductionText,
                screen._hitChanceText, screen._monstersKilledText, screen._bossesKilledText, screen._physDmgText, screen._fireDmgText,
                screen._fireResText, screen._bioResText };
            Assert.Equal(new[] { "110", "0.50", "0.70", "10%", "25%", "80%", "7", "7", "2", "0", "80%", "30%" }, System.Array.ConvertAll(texts, t => t.text));
            Color maxed = new Color(0.5f, 0.6f, 1f, 1f);
            Assert.Equal(new[] { maxed, maxed, Color.white, Color.white, Color.white },
                new[] { screen._hitChanceText.color, screen._fireResText.color, screen._bioResText.color, screen._aspeedText.color, screen._damageReductionText.color });

            // Raising attack speed to 1.7 turns its text to "0.00" in the maxed colour, fire
            // resistance at 50% turns white again, and a grade 1 Zweihander in the main hand shows
            // 7 physical damage.
            stats.IncreasedAttackSpeed = 1.7f;
            stats.ResistanceFire = 0.5f;
            PlayerData.Instance.Inventory.AddToInventory(Item<Zweihander>());
            PlayerEquip.Instance.EquipPrimaryMainhand(PlayerData.Instance.Inventory.InventoryItems[0]);
            ui.OpenStatsConfig();
            Assert.Equal(new[] { "0.00", "50%", "7" }, new[] { screen._aspeedText.text, screen._fireResText.text, screen._physDmgText.text });
            Assert.Equal(new[] { maxed, Color.white }, new[] { screen._aspeedText.color, screen._fireResText.color });
            Assert.Empty(Host.Errors);
        }
    }
}
