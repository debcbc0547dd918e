/*
 * Displays the player's inventory in fixed pools of buttons, filled from
 * PlayerData.Instance.Inventory. RefreshInventory runs on enable and whenever the inventory raises
 * an item-added or equipment-changed event. It clears every button, then reassigns the item list,
 * the implant array and the five equipped slots. The autosell toggles mirror flags stored on the
 * inventory, and a guard field stops their callbacks from flipping those flags while the refresh
 * sets isOn. Selling everything copies the item list, sells each item, refreshes, and then waits
 * one frame before asking PlayerEquip to update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows all inventory items and handles inventory popup
/// </summary>
public class UIInventoryScreen : MonoBehaviour 
{
    [SerializeField]
    private UIInventoryPopup _itemPopup;
    
    [SerializeField]
    private GameObject _sellAllDialog;

    [SerializeField]
    private UIInventoryButton _equippedSecondaryHand1;

    [SerializeField]
    private UIInventoryButton _equippedSecondaryHand2;

    [SerializeField]
    private UIInventoryButton _equippedArmorButton;

    [SerializeField]
    private UIInventoryButton _equippedHandButton1;

    [SerializeField]
    private UIInventoryButton _equippedHandButton2;

    [SerializeField]
    private UIInventoryButton _equippedTrinketButton1;

    [SerializeField]
    private UIInventoryButton _equippedTrinketButton2;

    [SerializeField]
    private UIInventoryButton _equippedTrinketButton3;

    [SerializeField]
    private UIInventoryButton[] _inventoryButtons;

    [SerializeField]
    private UIInventoryButton[] _implantButtons;

    [SerializeField]
    private Toggle _autosellToggleNormal;

    [SerializeField]
    private Toggle _autosellToggleMagic;

    [SerializeField]
    private Toggle _autosellToggleUnique;

    // To prevent autosell notification 
    private bool _useAutosellEvent = true;

    /// <summary>
    /// Subscribed in Start and removed in OnDestroy rather than in OnEnable/OnDisable, so the
    /// refresh handlers also run while the screen is hidden.
    /// </summary>
    void Start() 
    {
        PlayerData.Instance.Inventory.ON_ADDED_TO_INVENTORY += OnAddedToInventory;
        PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED += OnEquipmentChanged;
    }

    void OnDestroy() 
    {
        PlayerData.Instance.Inventory.ON_ADDED_TO_INVENTORY -= OnAddedToInventory;
        PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED -= OnEquipmentChanged;
    }

    /// <summary>
    /// Each reopening shows current data and starts with the item popup closed, even if it was open
    /// when the screen was hidden.
    /// </summary>
    void OnEnable()
    {
        RefreshInventory();
        CloseItemPopup();
    }

    void OnDisable()
    {
        CloseItemPopup();
    }

    private void OnEquipmentChanged() 
    {
        RefreshInventory();
    }

    private void OnAddedToInventory(InventoryItem item) 
    {
        RefreshInventory();
    }

    public void ShowSellAllDialog() 
    {
        _sellAllDialog.SetActive(true);
    }

    public void HideSellAllDialog() 
    {
        _sellAllDialog.SetActive(false);
    }

    /// <summary>
    /// The items are first copied into a separate list so the selling loop does not enumerate
    /// InventoryItems while SellItem may change it; a List modified during foreach throws.
    /// </summary>
    public void DoSellAll() 
    {
        List<InventoryItem> items = new List<InventoryItem>();
        foreach(InventoryItem item in PlayerData.Instance.Inventory.InventoryItems) 
        {
            items.Add(item);
        }

        foreach(InventoryItem item in items) 
        {
            PlayerData.Instance.Inventory.SellItem(item);
        }

        // Without doing this, user would need to re-enter screen to
        // see all sold items
        RefreshInventory();

        // Hide dialog
        _sellAllDialog.SetActive(false);

        // The equipment update is deferred one frame through the coroutine below instead of being
        // called directly here.
        StartCoroutine(DelayedEquip());
    }

    private IEnumerator DelayedEquip() 
    {
        // Yielding 0 resumes the coroutine on the next frame, after which PlayerEquip reloads its
        // items.
        yield return 0;
        PlayerEquip.Instance.UpdateItems();
    }

    /// <summary>
    /// Rebuilds every button from scratch: each pool is cleared before assignment, so a button that
    /// held an item in an earlier, longer list ends up empty.
    /// </summary>
    public void RefreshInventory() 
    {
        _useAutosellEvent = false;
        _autosellToggleNormal.isOn = PlayerData.Instance.Inventory.AutosellNormal;
        _autosellToggleMagic.isOn = PlayerData.Instance.Inventory.AutosellMagic;
        _autosellToggleUnique.isOn = PlayerData.Instance.Inventory.AutosellUnique;
        _useAutosellEvent = true;

        List<InventoryItem> items = PlayerData.Instance.Inventory.InventoryItems;
        
        foreach (UIInventoryButton dynamicButton in _inventoryButtons) 
        {
            if (!dynamicButton.gameObject.activeSelf) 
            {
                dynamicButton.gameObject.SetActive(true);
            }
            dynamicButton.UnassignItem();            
        }
        // Items are placed by index, so the inventory list must not hold more entries than
        // _inventoryButtons has buttons.
        for (int i = 0; i < items.Count; i++) 
        {
            _inventoryButtons[i].AssignItem(this, items[i]);
        }

        InventoryItem[] implants = PlayerData.Instance.Inventory.Implants;

        foreach (UIInventoryButton dynamicButton in _implantButtons)
        {
            if (!dynamicButton.gameObject.activeSelf)
            {
                dynamicButton.gameObject.SetActive(true);
            }
            dynamicButton.UnassignItem();
        }

        // Null implant slots leave the matching button cleared, so slot i in the array always maps
        // to button i on screen; the array must not be longer than _implantButtons.
        for (int i = 0; i < implants.Length; i++)
        {
            if (implants[i] != null)
            {
                _implantButtons[i].AssignItem(this, implants[i]);
            }
        }

        // The equipped buttons are cleared first so an emptied slot shows nothing; each one below
        // is filled only when its getter returns an item.
        _equippedArmorButton.UnassignItem();
        _equippedHandButton1.UnassignItem();
        _equippedHandButton2.UnassignItem();
        _equippedSecondaryHand1.UnassignItem();
        _equippedSecondaryHand2.UnassignItem();

        if (PlayerData.Instance.Inventory.GetTorsoItem () != null) 
        {
            _equippedArmorButton.AssignItem(this, PlayerData.Instance.Inventory.GetTorsoItem());           
        }

        if (PlayerData.Instance.Inventory.GetRightHandItem () != null) 
        {
            _equippedHandButton1.AssignItem(this, PlayerData.Instance.Inventory.GetRightHandItem());
        }

        if (PlayerData.Instance.Inventory.GetLeftHandItem () != null) 
        {
            _equippedHandButton2.AssignItem(this, PlayerData.Instance.Inventory.GetLeftHandItem());
        }

        if (PlayerData.Instance.Inventory.GetRightHandItemSecondary () != null) 
        {
            _equippedSecondaryHand1.AssignItem(this, PlayerData.Instance.Inventory.GetRightHandItemSecondary());
        }

        if (PlayerData.Instance.Inventory.GetLeftHandItemSecondary () != null) {
            _equippedSecondaryHand2.AssignItem(this, PlayerData.Instance.Inventory.GetLeftHandItemSecondary());
        }
    }

    /// <summary>
    /// Works as long as the stored flag and the toggle agree, which RefreshInventory sets up.
    /// Example: the flag is true and the toggle on; the user unticks it and the flag becomes false.
    /// </summary>
    public void ChangeAutosellNormal() 
    {
        if (!_useAutosellEvent) 
        {
            return;
        }
        PlayerData.Instance.Inventory.AutosellNormal = !PlayerData.Instance.Inventory.AutosellNormal;
    }

    public void ChangeAutosellMagic() 
    {
        if (!_useAutosellEvent) 
        {
            return;
        }
        PlayerData.Instance.Inventory.AutosellMagic = !PlayerData.Instance.Inventory.AutosellMagic;
    }

    public void ChangeAutosellUnique() 
    {
        if (!_useAutosellEvent) 
        {
            return;
        }
        PlayerData.Instance.Inventory.AutosellUnique = !PlayerData.Instance.Inventory.AutosellUnique;
    }
    
    public void OpenItemPopup(InventoryItem item, Sprite icon) 
    {
        _itemPopup.gameObject.SetActive(true);
        _itemPopup.Init(item, icon);
    }

    public void CloseItemPopup() 
    {
        _itemPopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Deactivating the screen triggers OnDisable, which also closes the item popup.
    /// </summary>
    public void CloseInventory() 
    {
        this.gameObject.SetActive(false);
    }
}
