/*
 * Tests saving and loading. A played character reloaded in a fresh world keeps its level,
 * experience, gold, items and the stats its gear gives. A cloud save that differs from the disk,
 * or a disk save cut in half, makes the game offer a choice between the two. Purchases,
 * experience, items, pause and focus loss are each written to disk at once.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Example;
using Xunit;

namespace GameTests
{
    public class SaveTests
    {
        /// <summary>A new character given a level, gold, a vest worn and a machete in the left hand.</summary>
        static string Played()
        {
            string data = TestWorld.InDungeon(3);
            PlayerInventory inventory = PlayerData.Instance.Inventory;
            PlayerData.Instance.Stats.AssignExperience(55);
            inventory.Gold = 321;
            InventoryItem vest = new LeatherVest();
            vest.Init(2, 2);
            inventory.AddToInventory(vest);
            inventory.EquipTorso(vest);
            InventoryItem machete = new Machete();
            machete.Init(2, 1);
            inventory.AddToInventory(machete);
            inventory.EquipLeftHand(machete);
            // The Shank is only added, never equipped here, yet after reload it is expected in the
            // right hand with exactly one item left in the bag.
            inventory.AddToInventory(new Shank());
            return data;
        }

        [Fact]
        public void SavedGameLoadsInFreshWorldWithEquippedEffects()
        {
            string data = Played();
            PlayerStats before = PlayerData.Instance.Stats;
            // Armor, summed damage and attack wait are read before the relaunch and compared to
            // four decimal places after it, so the equipped items' effects must be applied again
            // on load.
            float armor = before.Armor, damage = before.RealDamage().Sum(d => d.Value), wait = before.RealAttackWaitTime;
            int experience = before.CurrentExperience, level = before.CurrentLevel;
            Assert.True(armor > 0f);

            Saves.Relaunch(data);
            PlayerStats stats = PlayerData.Instance.Stats;
            PlayerInventory inventory = PlayerData.Instance.Inventory;
            // A new character shows as lvl 0 in the cloud test below, so the 55 experience from
            // Played must have raised it to exactly level 1.
            Assert.Equal(1, level);
            Assert.Equal(level, stats.CurrentLevel);
            Assert.Equal(experience, stats.CurrentExperience);
            Assert.Equal(321, inventory.Gold);
            Assert.IsType<LeatherVest>(inventory.TorsoItem);
            Assert.IsType<Machete>(inventory.LeftHandItem);
            Assert.IsType<Shank>(inventory.RightHandItem);
            Assert.Single(inventory.InventoryItems);
            Assert.Equal(armor, stats.Armor, 4);
            Assert.Equal(damage, stats.RealDamage().Sum(d => d.Value), 4);
            Assert.Equal(wait, stats.RealAttackWaitTime, 4);
            // The choice dialog stays closed here, unlike in the tests below, where the cloud and
            // disk saves differ.
            Assert.False(InGameUI.Instance._cloudLoadDialog.activeSelf);
            Assert.Empty(Host.Errors);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CloudDifferingFromDiskOffersTheChoice(bool cloud)
        {
            string data = TestWorld.InDungeon();
            // The cloud file is copied before the experience is gained and written back
            // afterwards, so the disk holds level 1 while the cloud still holds level 0.
            byte[] oldCloud = File.ReadAllBytes(Saves.Cloud(data));
            PlayerData.Instance.Stats.AssignExperience(55);
            File.WriteAllBytes(Saves.Cloud(data), oldCloud);

            Saves.Relaunch(data);
            InGameUI ui = InGameUI.Instance;
            Assert.True(ui._cloudLoadDialog.activeSelf);
            Assert.Equal("Load cloud\nlvl 0", ui._cloudCloudText.text);
            Assert.Equal("Load disk\nlvl 1", ui._cloudDiskText.text);
            // Pausing while the dialog is still open saves, yet the disk keeps level 1, not the
            // cloud's 0.
            Host.SendApplicationPause(true);
            Assert.Equal(1, Saves.OnDisk(data).StatsValues.CurrentLevel);
            if (cloud) ui.UseCloudGame(); else ui.UseDiskGame();
            Host.Frames(3);
            Assert.False(ui._cloudLoadDialog.activeSelf);
            // Choosing the cloud gives level 0 and choosing the disk gives level 1, in both the
            // stats and the level label.
            Assert.Equal(cloud ? 0 : 1, PlayerData.Instance.Stats.CurrentLevel);
            Assert.Equal(cloud ? "0" : "1", ui._characterLevel.text);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void CorruptSaveOnDiskStillStartsAndOffersTheCloudSave()
        {
            string data = TestWorld.InDungeon();
            PlayerData.Instance.Stats.AssignExperience(55);
            byte[] disk = File.ReadAllBytes(Saves.Disk(data));
            // Keeping only the first half of the disk file corrupts it; the game must still start,
            // show lvl 0 for the disk save and, once the cloud is chosen, load level 1.
            File.WriteAllBytes(Saves.Disk(data), disk.Take(disk.Length / 2).ToArray());

            Saves.Relaunch(data);
            InGameUI ui = InGameUI.Instance;
            Assert.True(ui._cloudLoadDialog.activeSelf);
            Assert.Equal("Load disk\nlvl 0", ui._cloudDiskText.text);
            ui.UseCloudGame();
            Host.Frames(3);
            Assert.Equal(1, PlayerData.Instance.Stats.CurrentLevel);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ChangesPauseAndFocusLossAreSavedAtOnce()
        {
            string data = TestWorld.Start();
            Host.LoadScene("Start");
            Host.Frames(3);
            PlayerData player = PlayerData.Instance;
            // The shop canvas is switched on through its private field rather than through the
            // Shop button.
            Ui.Get<GameObject>(InGameUI.Instance, "_shopCanvas").SetActive(true);
            UIShop shop = Object.FindObjectOfType<UIShop>();
            shop.BuyBandaids();
            shop.PermissionGranted();
            // Buying band-aids with permission leaves 75 of a new character's 100 gold on disk,
            // together with 2 health potions.
            Assert.Equal(75, Saves.OnDisk(data).InventoryValues.Gold);
            Assert.Equal(2, Saves.OnDisk(data).InventoryValues.HealthPotions);

            // Every change below is checked on disk right away, with no frame in between, so each
            // one must save itself.
            player.Stats.AssignExperience(7);
            Assert.Equal(7, Saves.OnDisk(data).StatsValues.CurrentExperience);
            InventoryItem shank = new Shank();
            shank.Init(1, 1);
            player.Inventory.AddToInventory(shank);
            Assert.Single(Saves.OnDisk(data).InventoryValues.InventoryItems);
            player.Inventory.EquipLeftHand(shank);
            Assert.IsType<Shank>(Saves.OnDisk(data).InventoryValues.LeftHandItem);

            // The distinct values 40 and 41 show that the pause and then the focus loss each wrote
            // the latest gold.
            player.Inventory.Values.Gold = 40;
            Host.SendApplicationPause(true);
            Assert.Equal(40, Saves.OnDisk(data).InventoryValues.Gold);
            player.Inventory.Values.Gold = 41;
            Host.SendApplicationFocus(false);
            Assert.Equal(41, Saves.OnDisk(data).InventoryValues.Gold);
            // Neither message makes the game leave the Start scene.
            Assert.Equal("Start", Host.ActiveScene);
            Assert.Empty(Host.Errors);
        }
    }
}
