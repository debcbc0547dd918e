/*
 * Tests the inventory screen and PlayerEquip's equip rules. They cover rarity frames on bag slots,
 * the popup's item text and comparison views, and equipping one- and two-handed weapons, armour
 * and implants in the primary and sidearm sets. They also cover selling, upgrading and the
 * autosell toggles. Helpers open the screen, click a bag slot by index or an equipped slot by
 * field name, open a popup for any item and press its controls in order. Another helper reduces
 * the player's stats to one string, so snapshots taken before equipping, while equipped and after
 * unequipping can be compared.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class InventoryTests
    {
        /// <summary>
        /// One frame passes after opening, before the screen component is fetched.
        /// </summary>
        static UIInventoryScreen Open(InGameUI ui)
        {
            ui.OpenInventory();
            Host.Frame();
            return ui._inventoryObject.GetComponent<UIInventoryScreen>();
        }

        static UIInventoryPopup Click(UIInventoryScreen screen, string slot)
        {
            // A slot name starting with an underscore names an equipped-slot field. Any other name
            // is an index into _inventoryButtons, so "1" is the second bag slot.
            UIInventoryButton button = slot.StartsWith("_") ? Field<UIInventoryButton>(screen, slot)
                : Field<UIInventoryButton[]>(screen, "_inventoryButtons")[int.Parse(slot)];
            button.GetComponent<Button>().onClick.Invoke();
            // Every click returns the same popup field, which the click is expected to have
            // filled.
            return Field<UIInventoryPopup>(screen, "_itemPopup");
        }

        /// <summary>
        /// These are short readers for a text field's string and an image field's sprite name.
        /// </summary>
        static string Text(object o, string field) { return Field<Text>(o, field).text; }
        static string Sprite(object o, string field) { return Field<Image>(o, field).sprite.name; }

        [Fact]
        public void InventoryListsItemsShowsPopupEquipsTwoHanderAndSells()
        {
            InGameUI ui = Dungeon();
            PlayerInventory inv = PlayerData.Instance.Inventory;
            Buckler buckler = Item<Buckler>();
            Zweihander zwei = Item<Zweihander>(2);
            zwei.IsMagic = true;
            LeatherVest vest = Item<LeatherVest>();
            vest.IsUnique = true;
            inv.AddToInventory(buckler);
            inv.AddToInventory(zwei);
            inv.AddToInventory(vest);

            UIInventoryScreen screen = Open(ui);
            UIInventoryButton[] slots = Field<UIInventoryButton[]>(screen, "_inventoryButtons");
            // The first three slots show the frames for the normal buckler, the magic zweihander
            // and the unique vest. The empty fourth slot shows the grid.
            Assert.Equal(new[] { "normal", "magic", "unique", "grid" },
                slots.Take(4).Select(s => s.GetComponent<Image>().sprite.name.Replace("Item Icons/ui_inventory_", "")));
            // The zweihander created with 2 shows grade 2 on its slot.
            Assert.Equal("2", Text(slots[1], "_gradeText"));
            Assert.Equal("Item Icons/Weapons/shank", Sprite(Field<UIInventoryButton>(screen, "_equippedHandButton1"), "_iconImage"));

            UIInventoryPopup popup = Click(screen, "1");
            Assert.True(popup.gameObject.activeSelf);
            string text = Text(popup, "_selectedBaseText");
            // The pattern allows one optional word before the name, with either case of z. It
            // fixes the hand count, damage, hit chance and the 1.6 attack time.
            Assert.Matches(@"^\w* ?[zZ]weihander \(2\)\nHands: 2\n\w+ dmg: \+\d+\nHit chance: \+\d+%\nAttack time: 1\.6$", text);
            Assert.StartsWith("Shank (1)\nHands: 1", Text(popup, "_equippedBaseText"));

            // For a two-hander the main-hand choice is offered and the offhand choice stays
            // hidden.
            Press(popup, "_equipMainhandButton");
            Assert.False(Field<GameObject>(popup, "_primaryDoSelectOffhand").activeSelf);
            Press(popup, "_primaryDoSelectMainhand");
            Assert.Same(zwei, inv.RightHandItem);
            // The replaced Shank goes back into the bag.
            Assert.Contains(inv.InventoryItems, i => i is Shank);
            Assert.Equal("Item Icons/" + zwei.ResourceIcon, Sprite(Field<UIInventoryButton>(screen, "_equippedHandButton1"), "_iconImage"));
            // After a frame the model must be the only child of the right-hand point, named after
            // its resource path and placed exactly at the hand.
            Host.Frame();
            Transform hand = Field<Transform>(PlayerEquip.Instance, "_rightHandPoint");
            Assert.Equal(1, hand.childCount);
            Assert.StartsWith("Items/" + zwei.ResourceModel, hand.GetChild(0).name);
            Assert.Equal(hand.position, hand.GetChild(0).position);

            int gold = inv.Gold;
            // Selling the buckler pays 1 gold and leaves two items, so slot 2 shows the empty
            // grid.
            Press(Click(screen, "0"), "_sellButton");
            Assert.Equal(gold + 1, inv.Gold);
            Assert.DoesNotContain(buckler, inv.InventoryItems);
            Assert.Equal("Item Icons/ui_inventory_grid", slots[2].GetComponent<Image>().sprite.name);
            Assert.Empty(Host.Errors);
        }

        static void Choose(UIInventoryScreen screen, InventoryItem item, params string[] buttons)
        {
            // Opens the popup for an item directly, without a slot button, then presses each named
            // control in order.
            screen.OpenItemPopup(item, null);
            foreach (string button in buttons) Press(Field<UIInventoryPopup>(screen, "_itemPopup"), button);
        }

        static string Stats()
        {
            PlayerStats s = PlayerData.Instance.Stats;
            // The extra damage values come first, then hit chance, armour and attack speed to four
            // decimals, then maximum health. Joining them makes two snapshots comparable as plain
            // strings.
            return string.Join(" ", s.ExtraPhysicalDamage, s.ExtraFireDamage, s.ExtraBioDamage, s.ExtraOccultDamage,
                s.ToHit.ToString("F4"), s.Armor.ToString("F4"), s.BaseAttackSpeed.ToString("F4"), s.RealMaxHealth);
        }

        static BaseImplant Implant()
        {
            BaseImplant implant = Item<BaseImplant>();
            // The IncreasedHealth property makes an equipped implant change maximum health in the
            // snapshot.
            implant.AssignProperty(new IncreasedHealth());
            return implant;
        }

        [Fact]
        public void EquipRulesFillTheirSlotsAndUnequipPutsStatsBack()
        {
            InGameUI ui = Dungeon();
            PlayerInventory inv = PlayerData.Instance.Inventory;
            InventoryItem shank = inv.RightHandItem;
            Shank knife = Item<Shank>(2);
            Buckler buckler = Item<Buckler>(3);
            Zweihander zwei = Item<Zweihander>();
            LeatherVest vest = Item<LeatherVest>(), vest2 = Item<LeatherVest>(2);
            BaseImplant implant = Implant(), implant2 = Implant();
            // The bag starts empty here, so slot 1 holds the buckler and the rest follow in the
            // listed order.
            foreach (InventoryItem i in new InventoryItem[] { knife, buckler, zwei, vest, vest2, implant, implant2 }) inv.AddToInventory(i);
            UIInventoryScreen screen = Open(ui);
            string before = Stats();

            UIInventoryPopup popup = Click(screen, "1");
            Press(popup, "_equipMainhandButton");
            Assert.False(Field<GameObject>(popup, "_primaryDoSelectMainhand").activeSelf);
            // The buckler's main-hand choice is hidden. Calling the primary equip directly must
            // leave the off hand empty.
            popup.DoEquipItemPrimary(true);
            Assert.Null(inv.LeftHandItem);
            Choose(screen, buckler, "_equipMainhandButton", "_primaryDoSelectOffhand");
            Choose(screen, knife, "_equipMainhandButton", "_primaryDoSelectMainhand");
            // A one-handed knife in the main hand and the buckler in the off hand fit together,
            // and the old Shank returns to the bag.
            Assert.Equal(new InventoryItem[] { knife, buckler }, new[] { inv.RightHandItem, inv.LeftHandItem });
            Assert.Contains(shank, inv.InventoryItems);
            Choose(screen, zwei, "_equipMainhandButton", "_primaryDoSelectMainhand");
            // Equipping the two-hander empties the off hand and sends both the buckler and the
            // knife back to the bag.
            Assert.Equal(new InventoryItem[] { zwei, null }, new[] { inv.RightHandItem, inv.LeftHandItem });
            Assert.Contains(buckler, inv.InventoryItems);
            Assert.Contains(knife, inv.InventoryItems);

            Choose(screen, vest, "_equipMainhandButton", "_primaryDoSelectTorso");
            // A second vest, or a second implant in slot 1, replaces the first, which goes back to
            // the bag.
            Choose(screen, vest2, "_equipMainhandButton", "_primaryDoSelectTorso");
            Assert.Same(vest2, inv.TorsoItem);
            Assert.Contains(vest, inv.InventoryItems);
            Choose(screen, implant, "_equipMainhandButton", "_primaryDoSelectImplant1");
            Choose(screen, implant2, "_equipMainhandButton", "_primaryDoSelectImplant1");
            Assert.Same(implant2, inv.Implants[0]);
            Assert.Contains(implant, inv.InventoryItems);
            Assert.Equal("Item Icons/implant", Sprite(Field<UIInventoryButton[]>(screen, "_implantButtons")[0], "_iconImage"));

            string equipped = Stats();
            // Filling the sidearm set must leave the snapshot unchanged, while the primary gear
            // must have changed it from the start.
            Choose(screen, knife, "_equipOffhandButton", "_sidearmDoSelectMainhand");
            Choose(screen, buckler, "_equipOffhandButton", "_sidearmDoSelectOffhand");
            Assert.Equal(new InventoryItem[] { knife, buckler }, new[] { inv.RightHandItemSecondary, inv.LeftHandItemSecondary });
            Assert.Equal("Item Icons/" + buckler.ResourceIcon, Sprite(Field<UIInventoryButton>(screen, "_equippedSecondaryHand2"), "_iconImage"));
            Assert.Equal(equipped, Stats());
            Assert.NotEqual(before, equipped);

            // Each item is unequipped through the same popup's Unequip child, in turn. This
            // empties the main hand, the torso, implant 0 and both sidearm hands.
            foreach (InventoryItem item in new InventoryItem[] { zwei, vest2, implant2, knife, buckler })
            {
                screen.OpenItemPopup(item, null);
                PressChild(popup, "Unequip");
            }
            Assert.Equal(new InventoryItem[] { null, null, null, null, null },
                new[] { inv.RightHandItem, inv.TorsoItem, inv.Implants[0], inv.RightHandItemSecondary, inv.LeftHandItemSecondary });
            // Putting the original Shank back must restore the starting snapshot exactly.
            PlayerEquip.Instance.EquipPrimaryMainhand(shank);
            Assert.Equal(before, Stats());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SellConfirmsEquippedSellAllUpgradeAndAutosellToggles()
        {
            InGameUI ui = Dungeon();
            PlayerInventory inv = PlayerData.Instance.Inventory;
            InventoryItem shank = inv.RightHandItem;
            inv.AddToInventory(Item<Buckler>());
            inv.AddToInventory(Item<LeatherVest>(2));
            UIInventoryScreen screen = Open(ui);
            int gold = inv.Gold;

            // Selling an equipped item asks for confirmation. No keeps the Shank. Yes removes it
            // from the hand and pays 1 gold.
            UIInventoryPopup popup = Click(screen, "_equippedHandButton1");
            Transform sell = Field<GameObject>(popup, "_sellDialog").transform;
            Press(popup, "_sellButton");
            PressChild(sell, "No");
            Assert.False(sell.gameObject.activeSelf);
            Assert.Same(shank, inv.RightHandItem);
            Press(popup, "_sellButton");
            PressChild(sell, "Yes");
            Assert.Null(inv.RightHandItem);
            Assert.Equal(gold + 1, inv.Gold);

            // Sell All also asks first. After Yes, the two bag items bring the total to gold + 3.
            PressChild(screen, "Sell All");
            PressChild(screen, "sellAllDialog/No");
            Assert.Equal(2, inv.InventoryItems.Count);
            PressChild(screen, "Sell All");
            PressChild(screen, "sellAllDialog/Yes");
            Assert.Empty(inv.InventoryItems);
            Assert.Equal(gold + 3, inv.Gold);

            Buckler buckler = Item<Buckler>();
            inv.AddToInventory(buckler);
            float armor = ((ShieldArmor)buckler.BaseDefense).ArmorValue;
            popup = Click(screen, "0");
            Transform upgrade = Field<GameObject>(popup, "_upgradeDialog").transform, error = Field<GameObject>(popup, "_upgradeErrorDialog").transform;
            // With 50 coins, the 100-coin upgrade from grade 1 fails with a price message and the
            // grade stays at 1.
            inv.Gold = 50;
            Press(popup, "_upgradeButton");
            Assert.Equal("Current grade: 1/2\nUpgrade item for\n100 coins?", Text(popup, "_upgradeText"));
            PressChild(upgrade, "Yes");
            Assert.Equal("Not enough coins!\nPrice: 100", Text(popup, "_upgradeErrorText"));
            PressChild(error, "Close");
            Assert.False(error.gameObject.activeSelf);
            Assert.Equal(1, buckler.Grade);
            // With 150 coins, No changes nothing. Yes raises the grade to 2, leaves 50 coins and
            // increases the shield's armor.
            inv.Gold = 150;
            Press(popup, "_upgradeButton");
            PressChild(upgrade, "No");
            Assert.Equal(1, buckler.Grade);
            Press(popup, "_upgradeButton");
            PressChild(upgrade, "Yes");
            Assert.Equal(new[] { 2, 50 }, new[] { buckler.Grade, inv.Gold });
            Assert.True(((ShieldArmor)buckler.BaseDefense).ArmorValue > armor);
            Assert.Equal("2", Text(popup, "_iconGradeText"));
            // At 2/2 a further upgrade is refused with the grade shown.
            Press(popup, "_upgradeButton");
            Assert.Equal("Item cannot be upgraded at this time.\n Current grade: 2/2", Text(popup, "_upgradeErrorText"));

            // Normal and unique are switched on, and the screen is refreshed and then reopened.
            // The flags must hold on PlayerInventory and be shown again by the toggles.
            Toggle normal = Field<Toggle>(screen, "_autosellToggleNormal"), unique = Field<Toggle>(screen, "_autosellToggleUnique");
            normal.isOn = true;
            unique.isOn = true;
            screen.RefreshInventory();
            ui.CloseAll();
            Open(ui);
            Assert.Equal(new[] { true, false, true }, new[] { inv.AutosellNormal, inv.AutosellMagic, inv.AutosellUnique });
            Assert.True(normal.isOn);
            // Turning the toggle off must clear AutosellNormal straight away.
            normal.isOn = false;
            Assert.False(inv.AutosellNormal);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OffhandBesideTwoHanderNeedsRoomOnlyForTheTwoHander()
        {
            Dungeon();
            PlayerInventory inv = PlayerData.Instance.Inventory;
            // A zweihander fills the primary main hand and another fills the sidearm main hand, so
            // each buckler has to push one out.
            Zweihander zwei = Item<Zweihander>();
            Buckler buckler = Item<Buckler>(), sidearm = Item<Buckler>();
            inv.AddToInventory(zwei);
            PlayerEquip.Instance.EquipPrimaryMainhand(zwei);
            PlayerEquip.Instance.EquipSidearmMainhand(Item<Zweihander>());
            inv.AddToInventory(buckler);
            inv.AddToInventory(sidearm);
            while (inv.InventoryItems.Count < 14) inv.AddToInventory(Item<Rags>());

            // The bag holds 14 items. Each offhand equip takes a buckler out and puts a zweihander
            // in, so both succeed and the count stays at 14.
            PlayerEquip.Instance.EquipPrimaryOffhand(buckler);
            PlayerEquip.Instance.EquipSidearmOffhand(sidearm);
            Assert.Equal(new InventoryItem[] { null, buckler, null, sidearm },
                new[] { inv.RightHandItem, inv.LeftHandItem, inv.RightHandItemSecondary, inv.LeftHandItemSecondary });
            Assert.Equal(14, inv.InventoryItems.Count);
        }

        [Fact]
        public void ArmourWithArmPiecesLeavesTheArmsWhereTheyWere()
        {
            Dungeon();
            // The vest model used here carries l_arm and r_arm children.
            Host.RegisterAsset("Items/Armors/leathervest", () =>
            {
                GameObject model = new GameObject("vest");
                new GameObject("l_arm").transform.SetParent(model.transform, false);
                new GameObject("r_arm").transform.SetParent(model.transform, false);
                return model;
            });
            Transform left = Field<Transform>(PlayerEquip.Instance, "_leftArmParent");
            Transform right = Field<Transform>(PlayerEquip.Instance, "_rightArmParent");
            // The left arm parent is moved off its start so there is a distinct world position to
            // preserve.
            left.localPosition = new Vector3(-0.3f, 1f, 0f);
            Vector3 leftWorld = left.position, rightWorld = right.position;
            LeatherVest vest = Item<LeatherVest>();
            PlayerData.Instance.Inventory.AddToInventory(vest);
            PlayerEquip.Instance.EquipPrimaryArmor(vest);

            // Both arm parents must keep their world positions, and the model's l_arm must end up
            // under the left parent at that same spot.
            Assert.Equal(leftWorld, left.position);
            Assert.Equal(rightWorld, right.position);
            Assert.Equal("l_arm", left.GetChild(0).name);
            Assert.Equal(leftWorld, left.GetChild(0).position);
        }

        [Fact]
        public void ArmourTakenOffWhileTheSidearmsAreInUseTakesItsArmourWithIt()
        {
            InGameUI ui = Dungeon();
            PlayerData data = PlayerData.Instance;
            float armor = data.Stats.Armor;
            LeatherVest vest = Item<LeatherVest>();
            data.Inventory.AddToInventory(vest);
            UIInventoryScreen screen = Open(ui);
            Choose(screen, vest, "_equipMainhandButton", "_primaryDoSelectTorso");
            Assert.NotEqual(armor, data.Stats.Armor);
            // A weapon value of -1 for type 0, followed by SetWeaponset(0), switches to the
            // sidearm set before the vest is removed.
            data.Behaviour.BehaviourWeapons[0] = -1;
            data.Inventory.SetWeaponset(0);
            Assert.True(data.Inventory.IsUsingSecondaryWeapons);

            screen.OpenItemPopup(vest, null);
            PressChild(Field<UIInventoryPopup>(screen, "_itemPopup"), "Unequip");
            Assert.Null(data.Inventory.TorsoItem);
            // Armour must return to its starting value although the primary set is not the one in
            // use.
            Assert.Equal(armor, data.Stats.Armor);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void PopupComparesWithTheViewedHandSetOrImplantSlot()
        {
            InGameUI ui = Dungeon();
            PlayerInventory inv = PlayerData.Instance.Inventory;
            Buckler buckler = Item<Buckler>(2);
            Zweihander sidearm = Item<Zweihander>(2);
            BaseImplant implant = Implant(), viewed = Implant();
            // After the equips below, the bag holds the viewed implant, a spare buckler and a vest
            // at slots 0, 1 and 2.
            foreach (InventoryItem i in new InventoryItem[] { buckler, sidearm, implant, viewed, Item<Buckler>(), Item<LeatherVest>() }) inv.AddToInventory(i);
            PlayerEquip.Instance.EquipPrimaryOffhand(buckler);
            PlayerEquip.Instance.EquipSidearmMainhand(sidearm);
            PlayerEquip.Instance.EquipImplant(implant, 2);
            UIInventoryScreen screen = Open(ui);

            UIInventoryPopup popup = Click(screen, "1");
            Assert.Equal("Item Icons/ui_inventory_normal", Sprite(popup, "_itemIconType"));
            Assert.StartsWith("Shank (1)", Text(popup, "_equippedBaseText"));
            // The view buttons switch the comparison. The offhand view shows the grade-2 buckler,
            // and the sidearm view shows nothing because that set's first hand is empty.
            Press(popup, "_viewOffhandButton");
            Assert.Equal("Buckler (2)\n" + buckler.BaseDefense.Description, Text(popup, "_equippedBaseText"));
            Assert.Equal("2", Text(popup, "_equippedIconGradeText"));
            Press(popup, "_viewSidearmButton");
            Assert.Equal("No item equipped", Text(popup, "_equippedBaseText"));
            Assert.False(Field<Image>(popup, "_equippedItemIconType").gameObject.activeSelf);
            // The main-hand view within the sidearm set shows the zweihander. The two Replace
            // calls remove any word before its name.
            Press(popup, "_viewMainhandButton");
            Assert.StartsWith("Zweihander (2)\nHands: 2", Text(popup, "_equippedBaseText").Replace("Hot z", "Z").Replace("Cult z", "Z"));

            popup = Click(screen, "0");
            Assert.Equal("Implant (1)", Text(popup, "_selectedBaseText"));
            Assert.Equal(viewed.Properties[0].Description + "\n", Text(popup, "_selectedExtraText"));
            Assert.Equal("No item equipped", Text(popup, "_equippedBaseText"));
            // An implant's popup hides the upgrade button.
            Assert.False(Field<GameObject>(popup, "_upgradeButton").activeSelf);
            // _viewImplantButton3 compares with implant slot 2, where the first implant was
            // equipped.
            Press(popup, "_viewImplantButton3");
            Assert.Equal("Implant (1)", Text(popup, "_equippedBaseText"));
            Assert.Equal(implant.Properties[0].Description + "\n", Text(popup, "_equippedExtraText"));

            popup = Click(screen, "2");
            Assert.Equal("No item equipped", Text(popup, "_equippedBaseText"));
            // A vest's popup offers no offhand view button.
            Assert.False(Field<GameObject>(popup, "_viewOffhandButton").activeSelf);
            Assert.Empty(Host.Errors);
        }
    }
}
