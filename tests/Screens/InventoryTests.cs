using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    public class InventoryTests
    {
        static UIInventoryScreen Open(InGameUI ui)
        {
            ui.OpenInventory();
            return ui._inventoryObject.GetComponent<UIInventoryScreen>();
        }

        static UIInventoryPopup Click(UIInventoryScreen screen, string slot)
        {
            UIInventoryButton button = slot.StartsWith("_") ? Field<UIInventoryButton>(screen, slot)
                : Field<UIInventoryButton[]>(screen, "_inventoryButtons")[int.Parse(slot)];
            button.GetComponent<Button>().onClick.Invoke();
            return Field<UIInventoryPopup>(screen, "_itemPopup");
        }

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
            Assert.Equal(new[] { "normal", "magic", "unique", "grid" },
                slots.Take(4).Select(s => s.GetComponent<Image>().sprite.name.Replace("Item Icons/ui_inventory_", "")));
            Assert.Equal("2", Text(slots[1], "_gradeText"));
            Assert.Equal("Item Icons/Weapons/shank", Sprite(Field<UIInventoryButton>(screen, "_equippedHandButton1"), "_iconImage"));

            UIInventoryPopup popup = Click(screen, "1");
            Assert.True(popup.gameObject.activeSelf);
            string text = Text(popup, "_selectedBaseText");
            Assert.Matches(@"^\w* ?[zZ]weihander \(2\)\nHands: 2\n\w+ dmg: \+\d+\nHit chance: \+\d+%\nAttack time: 1\.6$", text);
            Assert.StartsWith("Shank (1)\nHands: 1", Text(popup, "_equippedBaseText"));

            popup.EquipAsPrimary();
            Assert.True(Field<GameObject>(popup, "_primaryDoSelectMainhand").activeSelf);
            Assert.False(Field<GameObject>(popup, "_primaryDoSelectOffhand").activeSelf);
            popup.DoEquipItemPrimary(true);
            Assert.Same(zwei, inv.RightHandItem);
            Assert.Contains(inv.InventoryItems, i => i is Shank);
            Assert.Equal("Item Icons/" + zwei.ResourceIcon, Sprite(Field<UIInventoryButton>(screen, "_equippedHandButton1"), "_iconImage"));
            Host.Frame();
            Transform hand = Field<Transform>(PlayerEquip.Instance, "_rightHandPoint");
            Assert.Equal(1, hand.childCount);
            Assert.StartsWith("Items/" + zwei.ResourceModel, hand.GetChild(0).name);
            Assert.Equal(hand.position, hand.GetChild(0).position);

            int gold = inv.Gold;
            Click(screen, "0").SellItem();
            Assert.Equal(gold + 1, inv.Gold);
            Assert.DoesNotContain(buckler, inv.InventoryItems);
            Assert.Equal("Item Icons/ui_inventory_grid", slots[2].GetComponent<Image>().sprite.name);
            Assert.Empty(Host.Errors);
        }
    }
}
