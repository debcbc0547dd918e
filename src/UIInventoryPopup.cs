/*
 * Runs the item detail popup. Init fills icons, texts and button visibility for the chosen item,
 * compares it with the item equipped in the matching slot, and hides every slot-choice button. The
 * equip-as buttons toggle the slot choices allowed for the item's type and hand count. Each Do...
 * handler equips through PlayerEquip, then closes the popup and refreshes the inventory screen.
 * View toggles change which equipped item is compared and rerun Init with the stored item and
 * icon, so Init must have run once first. Selling an equipped item asks for confirmation, and an
 * upgrade costs grade times 100 coins, up to a grade cap of difficulty plus 2.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class UIInventoryPopup : MonoBehaviour {

	[Header("Mother")]
	[SerializeField]
	private UIInventoryScreen _inventoryScreen;

	[Header("The icon")]
	[SerializeField]
	private Image _itemIconType;
	[SerializeField]
	private Text _iconGradeText;
	[SerializeField]
	private Image _itemIcon;
	[SerializeField]
	private Image _equippedItemIconType;
	[SerializeField]
	private Text _equippedIconGradeText;
	[SerializeField]
	private Image _equippedItemIcon;

	[Header("Item texts")]
	[SerializeField]
	private Text _selectedBaseText;
	[SerializeField]
	private Text _selectedExtraText;
	[SerializeField]
	private Text _equippedBaseText;
	[SerializeField]
	private Text _equippedExtraText;

	[Header("Buttons")]
	[SerializeField]
	private GameObject _equipMainhandButton;
	[SerializeField]
	private GameObject _equipOffhandButton;
	[SerializeField]
	private GameObject _sellButton;
	[SerializeField]
	private GameObject _upgradeButton;
	[SerializeField]
	private GameObject _viewOffhandButton;
	[SerializeField]
	private GameObject _viewMainhandButton;
	[SerializeField]
	private GameObject _viewSidearmButton;
	[SerializeField]
	private GameObject _mainSelectedActive;
	[SerializeField]
	private GameObject _offSelectedActive;
	[SerializeField]
	private GameObject _viewImplantButton1;
	[SerializeField]
	private GameObject _viewImplantButton2;
	[SerializeField]
	private GameObject _viewImplantButton3;
	[SerializeField]
	private GameObject[] _implantSelectedActive;

	[Header("Equip Select Buttons Primary")]
	[SerializeField]
	private GameObject _primaryDoSelectMainhand;
	[SerializeField]
	private GameObject _primaryDoSelectOffhand;
	[SerializeField]
	private GameObject _primaryDoSelectTorso;
	[SerializeField]
	private GameObject _primaryDoSelectImplant1;
	[SerializeField]
	private GameObject _primaryDoSelectImplant2;
	[SerializeField]
	private GameObject _primaryDoSelectImplant3;
	[Header("Equip Select Buttons Sidearm")]
	[SerializeField]
	private GameObject _sidearmDoSelectMainhand;
	[SerializeField]
	private GameObject _sidearmDoSelectOffhand;

	[Header("Dialogs")]
	[SerializeField]
	private GameObject _upgradeDialog;
	[SerializeField]
	private GameObject _upgradeErrorDialog;
	[SerializeField]
	private Text _upgradeText;
	[SerializeField]
	private Text _upgradeErrorText;
	[SerializeField]
	private GameObject _sellDialog;

	/// <summary>
	/// Set by Init. Every action handler works on this item, so Init must run before any of them.
	/// </summary>
	private InventoryItem _currentSelectedItem;
	/// <summary>
	/// Kept so the view toggles and upgrades can rerun Init with the same sprite.
	/// </summary>
	private Sprite _currentIcon;

	/// <summary>
	/// These three view fields pick which equipped item the comparison uses. Init never resets
	/// them, so a newly opened popup keeps the last view chosen.
	/// </summary>
	private bool _viewOffhand = false;
	private bool _viewSidearm = false;
	private int _selectedImplantSlot = 0;

	/// <summary>
	/// The three Init helpers read only the parameter and the view fields, not the stored item. The
	/// slot-choice buttons are hidden so that a rebuilt popup starts with none showing.
	/// </summary>
	public void Init (InventoryItem item, Sprite icon) {
		InitButtons (item);
		InitIcon (item, icon);
		InitTexts (item);

		_currentSelectedItem = item;
		_currentIcon = icon;

		_primaryDoSelectMainhand.SetActive (false);
		_primaryDoSelectOffhand.SetActive (false);
		_primaryDoSelectTorso.SetActive (false);
		_primaryDoSelectImplant1.SetActive (false);
		_primaryDoSelectImplant2.SetActive (false);
		_primaryDoSelectImplant3.SetActive (false);
		_sidearmDoSelectMainhand.SetActive (false);
		_sidearmDoSelectOffhand.SetActive (false);
	}

	/// <summary>
	/// slot goes straight to EquipImplant. Like the other equip handlers, this one hides the
	/// choices, then closes the popup before refreshing the inventory.
	/// </summary>
	public void DoEquipImplant (int slot) {
		PlayerEquip.Instance.EquipImplant (_currentSelectedItem, slot);

		_primaryDoSelectMainhand.SetActive (false);
		_primaryDoSelectOffhand.SetActive (false);
		_primaryDoSelectTorso.SetActive (false);
		_primaryDoSelectImplant1.SetActive (false);
		_primaryDoSelectImplant2.SetActive (false);
		_primaryDoSelectImplant3.SetActive (false);
		_sidearmDoSelectMainhand.SetActive (false);
		_sidearmDoSelectOffhand.SetActive (false);

		_inventoryScreen.CloseItemPopup ();
		_inventoryScreen.RefreshInventory ();
	}

	public void DoEquipArmor (int slot) {
		// Armor always goes into the primary armor slot.
		PlayerEquip.Instance.EquipPrimaryArmor (_currentSelectedItem);

		_primaryDoSelectMainhand.SetActive (false);
		_primaryDoSelectOffhand.SetActive (false);
		_primaryDoSelectTorso.SetActive (false);
		_primaryDoSelectImplant1.SetActive (false);
		_primaryDoSelectImplant2.SetActive (false);
		_primaryDoSelectImplant3.SetActive (false);
		_sidearmDoSelectMainhand.SetActive (false);
		_sidearmDoSelectOffhand.SetActive (false);

		_inventoryScreen.CloseItemPopup ();
		_inventoryScreen.RefreshInventory ();
	}

	public void DoEquipItemPrimary (bool main) {

		Debug.Log ("Do Equip Item Primary : " + main);

		// true picks the primary mainhand slot, false the primary offhand.
		if (main) {
			PlayerEquip.Instance.EquipPrimaryMainhand (_currentSelectedItem);
		} else {
			PlayerEquip.Instance.EquipPrimaryOffhand (_currentSelectedItem);
		}

		_primaryDoSelectMainhand.SetActive (false);
		_primaryDoSelectOffhand.SetActive (false);
		_primaryDoSelectTorso.SetActive (false);
		_primaryDoSelectImplant1.SetActive (false);
		_primaryDoSelectImplant2.SetActive (false);
		_primaryDoSelectImplant3.SetActive (false);
		_sidearmDoSelectMainhand.SetActive (false);
		_sidearmDoSelectOffhand.SetActive (false);

		_inventoryScreen.CloseItemPopup ();
		_inventoryScreen.RefreshInventory ();
	}

	public void DoEquipItemSidearm (bool main) {
		// The same choice, applied to the sidearm set.
		if (main) {
			PlayerEquip.Instance.EquipSidearmMainhand (_currentSelectedItem);
		} else {
			PlayerEquip.Instance.EquipSidearmOffhand (_currentSelectedItem);
		}

		_primaryDoSelectMainhand.SetActive (false);
		_primaryDoSelectOffhand.SetActive (false);
		_primaryDoSelectTorso.SetActive (false);
		_primaryDoSelectImplant1.SetActive (false);
		_primaryDoSelectImplant2.SetActive (false);
		_primaryDoSelectImplant3.SetActive (false);
		_sidearmDoSelectMainhand.SetActive (false);
		_sidearmDoSelectOffhand.SetActive (false);

		_inventoryScreen.CloseItemPopup ();
		_inventoryScreen.RefreshInventory ();
	}

	public void UnequipItem () {
		// One free inventory slot is required. Without it nothing is unequipped and an announcer
		// message shows, but the popup still closes and refreshes.
		if (PlayerData.Instance.Inventory.HasInventorySpace (1)) {
			// An item that is not equipped as primary is unassigned as a secondary one.
			if (PlayerData.Instance.Inventory.IsEquippedPrimary (_currentSelectedItem)) {
				PlayerEquip.Instance.Unequip (_currentSelectedItem);
			} else {
				PlayerEquip.Instance.UnassignSecondary (_currentSelectedItem);
			}
		} else {
			InGameUI.Instance.ShowAnnouncerText ("No inventory space");
		}
		_inventoryScreen.CloseItemPopup ();
		_inventoryScreen.RefreshInventory ();
	}

	public void SellItem () {

		Debug.Log ("Sell item");

		// An item equipped in either set must be confirmed through the sell dialog. Any other item
		// is sold at once.
		if (PlayerData.Instance.Inventory.IsEquippedPrimary (_currentSelectedItem) || PlayerData.Instance.Inventory.IsEquippedSecondary (_currentSelectedItem)) {
			ShowSellDialog ();
		} else {
			DoSellItem ();
		}
	}

	/// <summary>
	/// This also runs directly for unequipped items. Hiding the already hidden dialog then changes
	/// nothing.
	/// </summary>
	public void DoSellItem () {
		PlayerData.Instance.Inventory.SellItem (_currentSelectedItem);

		_inventoryScreen.CloseItemPopup ();
		HideSellDialog ();
		_inventoryScreen.RefreshInventory ();
	}

	public void ShowSellDialog () {
		_sellDialog.SetActive (true);
	}

	public void HideSellDialog () {
		_sellDialog.SetActive (false);
	}

	// Upgrade item methods

	public void CloseInsufficientFundsDialog () {
		_upgradeErrorDialog.SetActive (false);
	}

	public void OpenUpgradeDialog () {
		int itemGrade = _currentSelectedItem.Grade;
		// The cap grows with difficulty. At difficulty 1 the cap is 3, so a grade 3 item gets the
		// error dialog, while a grade 2 item is offered the upgrade for 2 × 100 = 200 coins.
		int maxGrade = PlayerData.Instance.Stats.DifficultyLevel + 2;

		if (itemGrade >= maxGrade) {
			_upgradeErrorDialog.SetActive (true);
			_upgradeErrorText.text = "Item cannot be upgraded at this time.\n Current grade: " + itemGrade + "/" + maxGrade;
		} else {
			_upgradeDialog.SetActive (true);
			int value = _currentSelectedItem.Grade * 100;
			_upgradeText.text = "Current grade: " + itemGrade + "/" + maxGrade + "\nUpgrade item for\n" + value + " coins?";
		}
	}

	public void CloseUpgradeDialog () {
		_upgradeDialog.SetActive (false);
	}

	public void DoUpgradeItem () {
		_upgradeDialog.SetActive (false);

		// The price is computed again the same way as in OpenUpgradeDialog, from the grade before
		// the upgrade. Example: grade 2 costs 200, and with 150 gold the error shows and nothing
		// is taken.
		int value = _currentSelectedItem.Grade * 100;

		if (value > PlayerData.Instance.Inventory.Gold) {
			_upgradeErrorDialog.SetActive (true);
			_upgradeErrorText.text = "Not enough coins!\n" + "Price: " + value;
		} else {
			PlayerData.Instance.Inventory.Gold -= value;
			PlayerData.Instance.Inventory.UpgradeItem (_currentSelectedItem);

			// The event name uses Grade + 1, read after UpgradeItem has run.
			Analytics.CustomEvent ("Item upgraded: " + (_currentSelectedItem.Grade + 1));

			// Closing and reopening through the screen runs Init again, so the new grade and texts
			// show. The sprite is taken from the popup's own icon image.
			_inventoryScreen.CloseItemPopup ();
			_inventoryScreen.OpenItemPopup (_currentSelectedItem, _itemIcon.sprite);
		}
	}


	//	"Primary" Buttons

	public void EquipAsPrimary () {
		// The sidearm choices are hidden first. Each primary choice is then flipped, and the type
		// filter below hides the ones that do not fit. Shields keep only offhand, armor only
		// torso, implants the three implant slots, and weapons mainhand and offhand, or mainhand
		// alone when two-handed. Example: a two-handed weapon with nothing showing ends with only
		// mainhand visible. A second press hides it again.
		_sidearmDoSelectMainhand.SetActive (false);
		_sidearmDoSelectOffhand.SetActive (false);
		_primaryDoSelectMainhand.SetActive (!_primaryDoSelectMainhand.activeSelf);
		_primaryDoSelectOffhand.SetActive (!_primaryDoSelectOffhand.activeSelf);
		_primaryDoSelectTorso.SetActive (!_primaryDoSelectTorso.activeSelf);
		_primaryDoSelectImplant1.SetActive (!_primaryDoSelectImplant1.activeSelf);
		_primaryDoSelectImplant2.SetActive (!_primaryDoSelectImplant2.activeSelf);
		_primaryDoSelectImplant3.SetActive (!_primaryDoSelectImplant3.activeSelf);

		if (_currentSelectedItem.Type == InventoryItem.ItemType.SHIELD) {
			_primaryDoSelectMainhand.SetActive (false);
			_primaryDoSelectTorso.SetActive (false);
			_primaryDoSelectImplant1.SetActive (false);
			_primaryDoSelectImplant2.SetActive (false);
			_primaryDoSelectImplant3.SetActive (false);
		} else if (_currentSelectedItem.Type == InventoryItem.ItemType.ARMOR) {
			_primaryDoSelectMainhand.SetActive (false);
			_primaryDoSelectOffhand.SetActive (false);
			_primaryDoSelectImplant1.SetActive (false);
			_primaryDoSelectImplant2.SetActive (false);
			_primaryDoSelectImplant3.SetActive (false);
		} else if (_currentSelectedItem.Type == InventoryItem.ItemType.IMPLANT) {
			_primaryDoSelectMainhand.SetActive (false);
			_primaryDoSelectOffhand.SetActive (false);
			_primaryDoSelectTorso.SetActive (false);
		} else if (_currentSelectedItem.Type == InventoryItem.ItemType.WEAPON) {
			_primaryDoSelectTorso.SetActive (false);
			_primaryDoSelectImplant1.SetActive (false);
			_primaryDoSelectImplant2.SetActive (false);
			_primaryDoSelectImplant3.SetActive (false);
			if (_currentSelectedItem.Hands == 2) {
				_primaryDoSelectOffhand.SetActive (false);
			}
		}
	}

	//	"Sidearm" Buttons

	public void EquipAsSidearm () {

		Debug.Log ("Equip as sidearm");

		// This uses the same flip-then-filter pattern on the two sidearm choices. Shields keep
		// only offhand, and any other two-handed item keeps only mainhand.
		_primaryDoSelectMainhand.SetActive (false);
		_primaryDoSelectOffhand.SetActive (false);
		_primaryDoSelectTorso.SetActive (false);
		_primaryDoSelectImplant1.SetActive (false);
		_primaryDoSelectImplant2.SetActive (false);
		_primaryDoSelectImplant3.SetActive (false);
		_sidearmDoSelectMainhand.SetActive (!_sidearmDoSelectMainhand.activeSelf);
		_sidearmDoSelectOffhand.SetActive (!_sidearmDoSelectOffhand.activeSelf);

		if (_currentSelectedItem.Type == InventoryItem.ItemType.SHIELD) {
			_sidearmDoSelectMainhand.SetActive (false);
		} else if (_currentSelectedItem.Hands == 2) {
			_sidearmDoSelectOffhand.SetActive (false);
		}
	}

	public void ViewOffhand (bool value) {
		
		Debug.Log ("View offhand");

		// The two indicator objects always show opposite states. Init then rebuilds the comparison
		// for the chosen hand.
		_viewOffhand = value;
		_mainSelectedActive.SetActive (!value);
		_offSelectedActive.SetActive (value);

		Init (_currentSelectedItem, _currentIcon);
	}

	public void ViewImplant (int slot) {
		
		Debug.Log ("View offhand");

		// slot indexes both this array and the inventory's Implants, so it must be in range for
		// both. An index outside this array throws here, before _selectedImplantSlot changes.
		foreach (GameObject go in _implantSelectedActive) {
			go.SetActive (false);
		}
		_implantSelectedActive [slot].SetActive (true);

		_selectedImplantSlot = slot;

		Init (_currentSelectedItem, _currentIcon);
	}

	public void ViewSidearm () {

		Debug.Log ("Toggle view sidearm");

		// Flips the comparison between the primary and sidearm weapon sets.
		_viewSidearm = !_viewSidearm;
		Init (_currentSelectedItem, _currentIcon);
	}

	/// <summary>
	/// Two flags pick one of four hand slots. Offhand maps to the left hand and mainhand to the
	/// right, taken from the secondary set when _viewSidearm is on. The result is null for an empty
	/// slot, and both callers handle that.
	/// </summary>
	private InventoryItem GetEquippedWeapon () {
		if (_viewSidearm) {
			if (_viewOffhand) {
				return PlayerData.Instance.Inventory.LeftHandItemSecondary;
			} else {
				return PlayerData.Instance.Inventory.RightHandItemSecondary;
			}
		} else {
			if (_viewOffhand) {
				return PlayerData.Instance.Inventory.LeftHandItem;
			} else {
				return PlayerData.Instance.Inventory.RightHandItem;
			}
		}
	}

	private InventoryItem GetEquippedArmor () {
		return PlayerData.Instance.Inventory.TorsoItem;
	}

	private InventoryItem GetEquippedImplant () {
		return PlayerData.Instance.Inventory.Implants [_selectedImplantSlot];
	}

	private void InitTexts (InventoryItem item) {

		string[] texts = GetTexts (item);
		_selectedBaseText.text = texts [0];
		_selectedExtraText.text = texts [1];

		string[] equippedTexts;

		// Armor and implants compare against their own slot. Every other type, shields included,
		// compares against the hand picked by the view flags.
		if (item.Type == InventoryItem.ItemType.ARMOR) {
			equippedTexts = GetTexts (GetEquippedArmor ());
		} else if (item.Type == InventoryItem.ItemType.IMPLANT) {
			equippedTexts = GetTexts (GetEquippedImplant ());
		} else {
			equippedTexts = GetTexts (GetEquippedWeapon ());
		}
		
		if (equippedTexts != null) {
			_equippedBaseText.text = equippedTexts [0];
			_equippedExtraText.text = equippedTexts [1];
		}
	}

	private void InitIcon (InventoryItem item, Sprite icon) {
		// The frame uses the same unique-before-magic order as the inventory buttons. The selected
		// item's sprite comes from the caller.
		if (item.IsUnique) {
			_itemIconType.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_unique");
		} else if (item.IsMagic) {
			_itemIconType.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_magic");
		} else {
			_itemIconType.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_normal");
		}
		_iconGradeText.text = item.Grade.ToString ();
		_itemIcon.sprite = icon;

		InventoryItem equippedItem;
		if (item.Type == InventoryItem.ItemType.ARMOR) {
			equippedItem = GetEquippedArmor ();
		} else if (item.Type == InventoryItem.ItemType.IMPLANT) {
			equippedItem = GetEquippedImplant ();
		} else {
			equippedItem = GetEquippedWeapon ();
		}
		
		// With nothing equipped, the whole equipped icon object is hidden instead of cleared.
		if (equippedItem == null) {
			_equippedItemIconType.gameObject.SetActive (false);
		} else {
			_equippedItemIconType.gameObject.SetActive (true);
			if (equippedItem.IsUnique) {
				_equippedItemIconType.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_unique");
			} else if (equippedItem.IsMagic) {
				_equippedItemIconType.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_magic");
			} else {
				_equippedItemIconType.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_normal");
			}
			_equippedIconGradeText.text = equippedItem.Grade.ToString ();
			// The equipped item's sprite is loaded from its resource name, because only the
			// selected item's sprite is passed in.
			_equippedItemIcon.sprite = Resources.Load<Sprite> ("Item Icons/" + equippedItem.ResourceIcon);
		}
	}

	/// <summary>
	/// Returns two strings. Index 0 is the summary: name, grade and the main stats for the item's
	/// type. Index 1 collects every property that is not armor, base damage or to-hit, one per
	/// line. A null item gives a placeholder pair.
	/// </summary>
	private string[] GetTexts (InventoryItem item) {
		if (item == null) {
			return new string[] { "No item equipped", string.Empty };
		}

		string[] retVal = new string[2];
		string armorText = string.Empty;
		string toHitText = string.Empty;
		string baseText = string.Empty;
		string descrName = string.Empty;

		if (item.Properties != null) {
			foreach (ItemProperty property in item.Properties) {
				if (property is Armor || property is ShieldArmor) {
					// If several properties of one kind exist, the last one's description wins.
					armorText = property.Description;
				} else if (property is BaseDamage) {
					// The damage type picks a name prefix. Other damage types leave no prefix.
					if ((property as BaseDamage).DmgType == Damage.DamageType.OCCULT) {
						descrName = "Cult";
					} else if ((property as BaseDamage).DmgType == Damage.DamageType.FIRE) {
						descrName = "Hot";
					} else if ((property as BaseDamage).DmgType == Damage.DamageType.BLUNT) {
						descrName = "Moldy";
					}
					baseText = property.Description;
				} else if (property is ToHit) {
					toHitText = property.Description;
				} else {
					// retVal[1] starts as null. C# concatenation treats null as empty, so the
					// first append works. With no such property the entry stays null.
					retVal [1] += property.Description + "\n";
				}
			}
		}

		string name = item.Name;

		// A prefix lowercases the name's first letter before it is put in front. Example: "Sword"
		// with fire damage becomes "Hot sword".
		if (descrName != string.Empty) {
			char[] charArray = name.ToCharArray ();
			charArray [0] = char.ToLower (charArray [0]);
			name = string.Empty;
			for (int i = 0; i < charArray.Length; i++) {
				name += charArray [i];
			}
			name = descrName + " " + name;

		}

		if (item.Type == InventoryItem.ItemType.WEAPON) {
			// Attack time is 3 minus AttackSpeed to one decimal. Example: AttackSpeed 1.8 shows
			// 1.2.
			retVal [0] = name + " (" + item.Grade + ")"
			+ "\nHands: " + item.Hands
			+ "\n"
			+ baseText
			+ "\n"
			+ toHitText
			+ "\nAttack time: " + (3f - item.AttackSpeed).ToString ("F1");
		} else if (item.Type == InventoryItem.ItemType.ARMOR) {
			// The speed penalty line appears only when the penalty is above zero.
			retVal [0] = name + " (" + item.Grade + ")"
			+ "\n"
			+ armorText
				+ (item.SpeedPenalty > 0 ? "\nAttack time: +" + item.SpeedPenalty.ToString ("F1") : string.Empty);
		} else if (item.Type == InventoryItem.ItemType.IMPLANT) {
			
			retVal[0] = name + " (" + item.Grade + ")";

		} else {
			// Shields and any other type show the name, the grade and the armor text.
			retVal [0] = name + " (" + item.Grade + ")"
			+ "\n"
			+ armorText;
		}

		return retVal;
	}

	private void InitButtons (InventoryItem item) {
		
		// The popup is reused for many items, so the shared buttons are turned on first and then
		// each type hides what does not apply. Only the four listed types set the upgrade button,
		// so any other type keeps its previous state.
		_equipOffhandButton.SetActive (true);
		_viewOffhandButton.SetActive (true);
		_viewMainhandButton.SetActive (true);
		_viewSidearmButton.SetActive (true);
		_viewImplantButton1.SetActive (true);
		_viewImplantButton2.SetActive (true);
		_viewImplantButton3.SetActive (true);

		if (item.Type == InventoryItem.ItemType.ARMOR) {
			_upgradeButton.SetActive (true);
			_equipOffhandButton.SetActive (false);
			_viewOffhandButton.SetActive (false);
			_viewMainhandButton.SetActive (false);
			_viewSidearmButton.SetActive (false);
			_viewImplantButton1.SetActive (false);
			_viewImplantButton2.SetActive (false);
			_viewImplantButton3.SetActive (false);
		}

		if (item.Type == InventoryItem.ItemType.WEAPON) {
			_upgradeButton.SetActive (true);
			_viewImplantButton1.SetActive (false);
			_viewImplantButton2.SetActive (false);
			_viewImplantButton3.SetActive (false);
		}

		if (item.Type == InventoryItem.ItemType.SHIELD) {
			_upgradeButton.SetActive (true);
			_viewImplantButton1.SetActive (false);
			_viewImplantButton2.SetActive (false);
			_viewImplantButton3.SetActive (false);
		}

		if (item.Type == InventoryItem.ItemType.IMPLANT) {
			_upgradeButton.SetActive (false);
			_equipOffhandButton.SetActive (false);
			_viewOffhandButton.SetActive (false);
			_viewMainhandButton.SetActive (false);
			_viewSidearmButton.SetActive (false);
		}
	}
}
