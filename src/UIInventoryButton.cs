/*
 * Shows one inventory slot. AssignItem loads the item's icon, a rarity frame and the grade text,
 * and hooks the button click to open the owning screen's item popup with that item and icon.
 * UnassignItem puts the slot back to blank sprites and drops every click listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInventoryButton : MonoBehaviour {

	[SerializeField]
	private Image _iconImage;
	[SerializeField]
	private Text _gradeText;
	
	private Image _buttonImage;

	private InventoryItem _item;

	private UIInventoryScreen _uiInv;

	// Use this for initialization
	void Start () {
		_buttonImage = GetComponent<Image> ();
	}
	
	public void AssignItem (UIInventoryScreen uiInv, InventoryItem item) {
		_item = item;
		_uiInv = uiInv;

		_iconImage.sprite = Resources.Load<Sprite> ("Item Icons/" + item.ResourceIcon);

		// AssignItem may run right after instantiation, before Start, so the Image is fetched here
		// as well.
		if (_buttonImage == null) {
			_buttonImage = GetComponent<Image> ();
		}

		// Unique is checked before magic, so an item with both flags gets the unique frame.
		if (item.IsUnique) {
			_buttonImage.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_unique");
		} else if (item.IsMagic) {
			_buttonImage.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_magic");
		} else {
			_buttonImage.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_normal");
		}

		if (_gradeText != null) {
			_gradeText.text = item.Grade.ToString ();
		}

		// A listener is added on every call, and UnassignItem's RemoveAllListeners is the only
		// place it is taken off.
		GetComponent<Button> ().onClick.AddListener (() => {
			ButtonClicked ();
		}
		);
	}

	public void UnassignItem () {
		_item = null;
		if (_gradeText != null) {
			_gradeText.text = string.Empty;
		}
		_iconImage.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_blank");

		if (_buttonImage == null) {
			_buttonImage = GetComponent<Image> ();
		}

		_buttonImage.sprite = Resources.Load<Sprite> ("Item Icons/ui_inventory_grid");

		GetComponent<Button> ().onClick.RemoveAllListeners ();
	}

	private void ButtonClicked () {
		_uiInv.OpenItemPopup (_item, _iconImage.sprite);
	}
}
