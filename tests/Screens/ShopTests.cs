/*
 * Drives the in-game HUD and the shop screen from a fresh dungeon start, setting gold, potions,
 * health and skill points directly on the player data and then calling the methods the buttons
 * call. Each purchase goes through the shop's permission dialog: a Buy call only fills in the
 * dialog text, and nothing changes until PermissionGranted runs. Both tests end by checking that
 * the host logged no errors.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class ShopTests
    {
        [Fact]
        public void BandaidHealsHalfThenCoolsDownTenSecondsAndNeedsOneLeft()
        {
            InGameUI ui = Dungeon();
            PlayerStats stats = PlayerData.Instance.Stats;
            PlayerInventory inv = PlayerData.Instance.Inventory;
            // Three potions and 10 health make the heal amount visible: 10 + 50 = 60, and the
            // count text drops to "2".
            inv.HealthPotions = 3;
            stats.CurrentHealth = 10;
            ui.DrinkHealthPotion();
            Assert.Equal(60f, stats.CurrentHealth);
            Assert.Equal("2", ui._healthPotionsText.text);
            Host.Frames(20);
            Assert.InRange(ui._bandaidCooldownOverlay.fillAmount, 0.89f, 0.9f);
            // A second drink while the cooldown overlay is still filling is refused, so the count
            // stays at 2.
            ui.DrinkHealthPotion();
            Assert.Equal(2, inv.HealthPotions);

            Host.RunFor(9.05f);
            Assert.True(ui._bandaidCooldownOverlay.fillAmount <= 0f);
            stats.CurrentHealth = 70;
            // After the cooldown, 70 + 50 would be 120, but the expected 100 shows that healing
            // stops at the maximum.
            ui.DrinkHealthPotion();
            Assert.Equal(100f, stats.CurrentHealth);
            // Waits out the cooldown started by the last drink, so the attempt below with no
            // potions fails only for lack of stock.
            Host.RunFor(10.05f);
            inv.HealthPotions = 0;
            stats.CurrentHealth = 10;
            ui.DrinkHealthPotion();
            Assert.Equal(10f, stats.CurrentHealth);
            Assert.Equal(0, inv.HealthPotions);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ShopAsksThenSellsBandaidsWarpsAndSkillResetOrSaysMoreCoinsAreNeeded()
        {
            InGameUI ui = Dungeon();
            PlayerInventory inv = PlayerData.Instance.Inventory;
            PlayerStats stats = PlayerData.Instance.Stats;
            ui.OpenShop();
            UIShop shop = ui._shopCanvas.GetComponent<UIShop>();
            GameObject dialog = Field<GameObject>(shop, "_permissionDialog"), no = Field<GameObject>(shop, "_permissionButtonNo");
            string Asked() => Field<Text>(shop, "_permissionText").text;

            inv.Gold = 30;
            shop.BuyBandaids();
            Assert.Equal("Buy 1 band-aid for 25 coins?", Asked());
            Assert.True(dialog.activeSelf && no.activeSelf);
            Assert.Equal(1, inv.HealthPotions);
            // Granting takes 25 from 30 coins and adds one to the starting single band-aid, giving
            // 5 coins and 2 potions.
            shop.PermissionGranted();
            Assert.Equal(new[] { 5, 2 }, new[] { inv.Gold, inv.HealthPotions });
            Assert.Equal("5", Field<Text>(shop, "_coinText").text);
            Assert.False(dialog.activeSelf);

            inv.Gold = 20;
            shop.BuyBandaids();
            Assert.Equal("You need more coins to buy this!", Asked());
            // With only 20 coins the dialog becomes a notice without its No button, and granting
            // it below changes nothing.
            Assert.False(no.activeSelf);
            shop.PermissionGranted();
            Assert.Equal(new[] { 20, 2 }, new[] { inv.Gold, inv.HealthPotions });

            inv.Gold = 120;
            int warps = stats.AmtTimewarps;
            shop.BuyTimewarps();
            Assert.Equal("Buy 1 time warp for 100 coins?", Asked());
            shop.PermissionGranted();
            Assert.Equal(new[] { 20, warps + 1 }, new[] { inv.Gold, stats.AmtTimewarps });
            Assert.Equal((warps + 1).ToString(), ui._timewarpText.text);

            // These two experience grants supply the two points spent on skill 0 below; the reset
            // must return both (2 unused), drop the skill to level 0 and bring the damage
            // multiplier back to 1.
            stats.AssignExperience(50);
            stats.AssignExperience(75);
            PlayerSkills skills = PlayerData.Instance.Skills;
            skills.AssignSkillPoint(0);
            skills.AssignSkillPoint(0);
            inv.Gold = 499;
            shop.BuyReset();
            Assert.Equal("You need more coins to buy this!", Asked());
            inv.Gold = 510;
            shop.BuyReset();
            Assert.Equal("Buy skill reset for 500 coins?", Asked());
            shop.PermissionGranted();
            Assert.Equal(new[] { 10, 0, 2 }, new[] { inv.Gold, skills.GetSkillById(0).CurrentLevel, skills.UnusedSkillPoints });
            Assert.Equal(1f, stats.DamageMultiplier, 4);
            Assert.Empty(Host.Errors);
        }
    }
}
