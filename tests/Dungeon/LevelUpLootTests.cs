/*
 * Tests levelling and loot. They cover a new character gaining one level from 50 experience, boss
 * drops over twenty fixed seeds, the size of damage affixes on level-20 drops, and the three
 * autosell switches. Each test builds its own world through DungeonWorld.Start. The drop tests
 * call Random.InitState before every roll, so each run replays the same sequence and a failing
 * seed can be reproduced.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class LevelUpLootTests
    {
        [Fact]
        public void Job11_FiftyExperienceRaisesANewCharacterOneLevel()
        {
            PlayerData data = DungeonWorld.Start(11);
            DungeonWorld.Dungeon();
            DungeonWorld.ClearEnemies();
            PlayerStats s = data.Stats;
            // Level, maximum health and health are captured first, so the assertions below check
            // increases rather than fixed starting numbers.
            int level = s.CurrentLevel, maxHealth = s.RealMaxHealth, health = s.HealthStat;

            s.AssignExperience(50);
            // The announcer text and the level label are checked only after a second of game time
            // has run.
            DungeonWorld.Run(1f);

            Assert.Equal(level + 1, s.CurrentLevel);
            // Spending exactly the 50 points needed leaves 0 experience, and the next level is
            // expected to need 75.
            Assert.Equal(0, s.CurrentExperience);
            Assert.Equal(75, s.ExperienceForNextLevel);
            Assert.Equal(health + 2, s.HealthStat);
            Assert.Equal(maxHealth + 10, s.RealMaxHealth);
            Assert.Equal(1, s.UnusedStatPoints);
            Assert.Equal(1, data.Skills.UnusedSkillPoints);
            Assert.Contains("Level up", DungeonWorld.Texts());
            Assert.Equal((level + 1).ToString(), Ui.Get<Text>(InGameUI.Instance, "_characterLevel").text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void Job12_BossAlwaysDropsDoubledGoldAndAnItemAndAFullInventoryLosesTheItem()
        {
            PlayerData data = DungeonWorld.Start(12);
            PlayerInventory inv = data.Inventory;
            // After each drop the new item sits at index items and is removed again, so every seed
            // is measured against the same item count.
            for (int seed = 0; seed < 20; seed++)
            {
                Random.InitState(seed);
                int gold = inv.Gold, items = inv.InventoryItems.Count;
                LootRandomizer.RandomDrop(3, true);
                // A boss drop must add 2 or 4 gold, the doubled amounts.
                Assert.Contains(inv.Gold - gold, new[] { 2, 4 });
                Assert.Equal(items + 1, inv.InventoryItems.Count);
                inv.InventoryItems.RemoveAt(items);
            }

            while (inv.HasInventorySpace(1)) inv.AddToInventory(new Shank());
            // The bag was filled with Shanks until HasInventorySpace(1) failed, so this boss drop
            // must keep the count unchanged, still pay its gold and show the out-of-space message.
            int full = inv.InventoryItems.Count, before = inv.Gold;
            LootRandomizer.RandomDrop(3, true);
            DungeonWorld.Run(1.5f);

            Assert.Equal(full, inv.InventoryItems.Count);
            Assert.Contains(inv.Gold - before, new[] { 2, 4 });
            Assert.Contains("No inventory space", DungeonWorld.Texts());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void MagicDamageAffixesAreRolledAtTheDropsLevel()
        {
            PlayerData data = DungeonWorld.Start(12);
            PlayerInventory inv = data.Inventory;
            int affixes = 0;
            for (int seed = 0; seed < 20; seed++)
            {
                Random.InitState(seed);
                LootRandomizer.RandomDrop(20, true);
                InventoryItem item = inv.InventoryItems[inv.InventoryItems.Count - 1];
                inv.InventoryItems.Remove(item);
                // Unique items and implants are skipped, so the check covers rolled affixes only.
                if (item.IsUnique || item.Type == InventoryItem.ItemType.IMPLANT) continue;
                // A second affix rolls at half the level, from a quarter of the item level up.
                foreach (ItemProperty p in item.Properties.Where(p => p is PhysicalDamage || p is FireDamage || p is OccultDamage || p is BioDamage))
                {
                    // Integer division sets the floor: an item of level 22 needs a value of at
                    // least 22 / 4 = 5.
                    Assert.True(p.Value >= item.ILevel / 4, p.Description + " on a level " + item.ILevel + " item");
                    affixes++;
                }
            }
            // This fails if no seed rolled a damage affix, which would otherwise let the loop pass
            // with nothing checked.
            Assert.NotEqual(0, affixes);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void EachAutosellSwitchSellsOnlyItsOwnKindForOneGold(int kind)
        {
            PlayerData data = DungeonWorld.Start(12);
            PlayerInventory inv = data.Inventory;
            // Exactly one switch is on in each case, so kind picks normal (0), magic (1) or unique
            // (2) as the kind that gets sold.
            inv.AutosellNormal = kind == 0;
            inv.AutosellMagic = kind == 1;
            inv.AutosellUnique = kind == 2;
            for (int k = 0; k < 3; k++)
            {
                // k runs through a normal, a magic and a unique Shank, in the same order as kind.
                Shank item = new Shank { IsMagic = k == 1, IsUnique = k == 2 };
                int gold = inv.Gold, items = inv.InventoryItems.Count;
                inv.AddToInventory(item);
                // A matching item is sold when added, so gold rises by 1 and the count stays the
                // same. Any other item is kept and gold does not change.
                Assert.Equal(k == kind ? gold + 1 : gold, inv.Gold);
                Assert.Equal(k == kind ? items : items + 1, inv.InventoryItems.Count);
            }
        }
    }
}
