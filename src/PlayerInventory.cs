/*
 * Keeps the player's gold, potions, loose items and equipped gear, with two hand sets of which
 * only one has its effects applied at a time, and raises events when any of these change. All
 * saved state sits in ValuesContainer; the flag for the active hand set lives outside it. Equip
 * methods take an item out of the loose list or out of the other hand set, and call OnEquip only
 * when the target slot's set is active. RemoveItemEffects and RemoveImplantEffects clear a slot
 * and undo its effects, SetWeaponset swaps which set is live, and SellItem and AddToInventory turn
 * unwanted items into gold.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class PlayerInventory
{

    /// <summary>
    /// Raised after equip, unequip, upgrade, sell, add and autosell-toggle changes; listeners get
    /// no arguments and must read the state themselves.
    /// </summary>
    public delegate void EquipmentChanged();
    public EquipmentChanged ON_EQUIPMENT_CHANGED;

    /// <summary>
    /// Raised only when an item actually enters the loose list, not when it is autosold or sold for
    /// lack of space.
    /// </summary>
    public delegate void AddedToInventory(InventoryItem item);
    public AddedToInventory ON_ADDED_TO_INVENTORY;

    /// <summary>
    /// Raised by the Gold setter and by SellItem; writing _values.Gold directly, as
    /// InitStarterItems does, skips it.
    /// </summary>
    public delegate void OnGoldChanged();
    public OnGoldChanged ON_GOLD_CHANGED;

    /// <summary>
    /// Raised with both counts after either one changes, so a single handler can refresh both
    /// displays.
    /// </summary>
    public delegate void PotionsChanged(int healthPotions, int batteryPotions);
    public PotionsChanged ON_POTIONS_CHANGED;

    /// <summary>
    /// Holds the state marked Serializable; the active hand set flag is not part of it, so
    /// replacing Values leaves whichever set was active before.
    /// </summary>
    [Serializable]
    public class ValuesContainer
    {
        /// <summary>
        /// Capacity of InventoryItems only; equipped items do not count toward it.
        /// </summary>
        public int MaxInventorySpace;

        /// <summary>
        /// Loose items only: equip methods remove an item from here and unequip methods add it
        /// back.
        /// </summary>
        public List<InventoryItem> InventoryItems = new List<InventoryItem>();
        /// <summary>
        /// Three implant slots by default; a null entry is an empty slot.
        /// </summary>
        public InventoryItem[] Implants = new InventoryItem[3];

        public int Gold;

        /// <summary>
        /// Primary hand set, whose effects are applied while _isUsingSecondaryWeapons is false.
        /// </summary>
        public InventoryItem LeftHandItem;
        public InventoryItem RightHandItem;

        /// <summary>
        /// Secondary hand set, whose effects are applied while _isUsingSecondaryWeapons is true.
        /// </summary>
        public InventoryItem LeftHandItemSecondary;
        public InventoryItem RightHandItemSecondary;

        /// <summary>
        /// Not part of either hand set; EquipTorso applies its effects whichever set is active.
        /// </summary>
        public InventoryItem TorsoItem;

        public int HealthPotions;
        public int BatteryPotions;

        public bool AutosellNormal;
        public bool AutosellMagic;
        public bool AutosellUnique;

        /// <summary>
        /// Set to true by AddToInventory whenever an item lands in the loose list; nothing in this
        /// class sets it back.
        /// </summary>
        public bool HasNewItems;
    }
    /// <summary>
    /// Replacing the container swaps all saved state at once and raises no events; OnItemsLoaded is
    /// what applies the effects of the loaded gear.
    /// </summary>
    public ValuesContainer Values
    {
        get
        {
            return _values;
        }
        set
        {
            _values = value;
        }
    }
    private ValuesContainer _values = new ValuesContainer();

    /// <summary>
    /// Which hand set has its effects applied; false (primary) on construction and changed only by
    /// SetWeaponset.
    /// </summary>
    private bool _isUsingSecondaryWeapons;

    #region getter/setters

    public bool HasNewItems
    {
        get
        {
            return _values.HasNewItems;
        }
        set
        {
            _values.HasNewItems = value;
        }
    }

    /// <summary>
    /// Both potion setters raise ON_POTIONS_CHANGED on every set, even when the value is unchanged.
    /// </summary>
    public int HealthPotions
    {
        get
        {
            return _values.HealthPotions;
        }
        set
        {
            _values.HealthPotions = value;
            if(ON_POTIONS_CHANGED != null)
            {
                ON_POTIONS_CHANGED(HealthPotions, BatteryPotions);
            }
        }
    }
    public int BatteryPotions
    {
        get
        {
            return _values.BatteryPotions;
        }
        set
        {
            _values.BatteryPotions = value;
            if(ON_POTIONS_CHANGED != null)
            {
                ON_POTIONS_CHANGED(HealthPotions, BatteryPotions);
            }
        }
    }

    /// <summary>
    /// The three autosell flags are read by AddToInventory; toggling one raises
    /// ON_EQUIPMENT_CHANGED so listeners refresh.
    /// </summary>
    public bool AutosellNormal
    {
        get
        {
            return _values.AutosellNormal;
        }
        set
        {
            _values.AutosellNormal = value;
            if(ON_EQUIPMENT_CHANGED != null)
            {
                ON_EQUIPMENT_CHANGED();
            }
        }
    }
    public bool AutosellMagic
    {
        get
        {
            return _values.AutosellMagic;
        }
        set
        {
            _values.AutosellMagic = value;
            if(ON_EQUIPMENT_CHANGED != null)
            {
                ON_EQUIPMENT_CHANGED();
            }
        }
    }
    public bool AutosellUnique
    {
        get
        {
            return _values.AutosellUnique;
        }
        set
        {
            _values.AutosellUnique = value;
            if (ON_EQUIPMENT_CHANGED != null)
            {
                ON_EQUIPMENT_CHANGED();
            }
        }
    }

    public bool IsUsingSecondaryWeapons
    {
        get
        {
            return _isUsingSecondaryWeapons;
        }
    }

    public InventoryItem LeftHandItem
    {
        get
        {
            return _values.LeftHandItem;
        }
    }

    public InventoryItem RightHandItem
    {
        get
        {
            return _values.RightHandItem;
        }
    }

    public InventoryItem LeftHandItemSecondary
    {
        get
        {
            return _values.LeftHandItemSecondary;
        }
    }

    public InventoryItem RightHandItemSecondary
    {
        get
        {
            return _values.RightHandItemSecondary;
        }
    }

    public InventoryItem TorsoItem
    {
        get
        {
            return _values.TorsoItem;
        }
    }

    public List<InventoryItem> InventoryItems
    {
        get
        {
            return _values.InventoryItems;
        }
    }


    #endregion


    /// <summary>
    /// Gives a new player 100 gold, 15 slots and one health potion, then adds a Shank and moves it
    /// into the right hand, which takes it back out of the loose list. Gold is written to the
    /// field, so ON_GOLD_CHANGED is not raised here, while the HealthPotions setter does raise
    /// ON_POTIONS_CHANGED.
    /// </summary>
    public void InitStarterItems()
    {
        _values.Gold = 100;
        MaxInventorySpace = 15;
        HealthPotions = 1;

        InventoryItem shank = new Shank();
        shank.Init(2, 1);
        AddToInventory(shank);
        EquipRightHand(shank);
    }

    /// <summary>
    /// Adds one health potion and raises ON_POTIONS_CHANGED; no gold is deducted here.
    /// </summary>
    public void BuyHealthPotions()
    {
        _values.HealthPotions++;
        if(ON_POTIONS_CHANGED != null)
        {
            ON_POTIONS_CHANGED(HealthPotions, BatteryPotions);
        }
    }

    /// <summary>
    /// Picks the hand set from the behaviour settings for the enemy type: a weaponset value of -1
    /// means secondary and any other value means primary, with bosses read from their own table.
    /// Work happens only when that choice differs from the current set: the outgoing hands get
    /// OnUnequip before the incoming hands get OnEquip, and one ON_EQUIPMENT_CHANGED is raised. A
    /// repeated call with the same choice does nothing.
    /// </summary>
    public void SetWeaponset(int enemyType, bool isBoss = false)
    {
        bool useSecondaryItems;
        if(isBoss)
        {
            useSecondaryItems = PlayerData.Instance.Behaviour.GetWeaponsetBossesByType(enemyType) == -1;
        }
        else
        {
            useSecondaryItems = PlayerData.Instance.Behaviour.GetWeaponsetByType(enemyType) == -1;
        }

        if(useSecondaryItems && !_isUsingSecondaryWeapons)
        {
            Debug.Log("Switch to secondary");
            _isUsingSecondaryWeapons = true;

            if (RightHandItem != null)
            {
                RightHandItem.OnUnequip();
                RightHandItem.IsEquipped = false;
            }
            if (LeftHandItem != null)
            {
                LeftHandItem.OnUnequip();
                LeftHandItem.IsEquipped = false;
            }
            if (RightHandItemSecondary != null)
            {
                RightHandItemSecondary.OnEquip();
                RightHandItemSecondary.IsEquipped = true;
            }
            if (LeftHandItemSecondary != null)
            {
                LeftHandItemSecondary.OnEquip();
                LeftHandItemSecondary.IsEquipped = true;
            }

            if (ON_EQUIPMENT_CHANGED != null)
            {
                ON_EQUIPMENT_CHANGED();
            }
        }
        else if(!useSecondaryItems && _isUsingSecondaryWeapons)
        {
            Debug.Log("Switch to primary");
            _isUsingSecondaryWeapons = false;
            if (RightHandItemSecondary != null)
            {
                RightHandItemSecondary.OnUnequip();
                RightHandItemSecondary.IsEquipped = false;
            }
            if (LeftHandItemSecondary != null)
            {
                LeftHandItemSecondary.OnUnequip();
                LeftHandItemSecondary.IsEquipped = false;
            }

            if (RightHandItem != null)
            {
                RightHandItem.OnEquip();
                RightHandItem.IsEquipped = true;
            }
            if (LeftHandItem != null)
            {
                LeftHandItem.OnEquip();
                LeftHandItem.IsEquipped = true;
            }

            if (ON_EQUIPMENT_CHANGED != null)
            {
                ON_EQUIPMENT_CHANGED();
            }
        }
    }

    /// <summary>
    /// Applies the effects of the torso, primary hands and implants after Values has been replaced
    /// by loaded data. Secondary hands are skipped, which matches _isUsingSecondaryWeapons starting
    /// as false.
    /// </summary>
    public void OnItemsLoaded()
    {
        if (TorsoItem != null)
        {
            TorsoItem.OnEquip();
        }
        if (LeftHandItem != null)
        {
            LeftHandItem.OnEquip();
        }
        if(RightHandItem != null)
        {
            RightHandItem.OnEquip();
        }
        foreach (InventoryItem implant in Implants)
        {
            if (implant != null)
            {
                implant.OnEquip();
            }
        }
    }

    /// <summary>
    /// True when that many more items still fit: with 14 loose items, capacity 15 and spaces 1, 14
    /// + 1 &lt;= 15 gives true, while spaces 2 gives false.
    /// </summary>
    public bool HasInventorySpace(int spaces = 1)
    {
        return _values.InventoryItems.Count + spaces <= _values.MaxInventorySpace;
    }

    public InventoryItem[] Implants
    {
        get
        {
            return _values.Implants;
        }
    }


    /// <summary>
    /// The four hand checks each look at a single slot and ignore which set is active.
    /// </summary>
    public bool LeftHandFree()
    {
        return _values.LeftHandItem == null;
    }

    public bool RightHandFree()
    {
        return _values.RightHandItem == null;
    }

    public bool LeftHandSecondaryFree()
    {
        return _values.LeftHandItemSecondary == null;
    }

    public bool RightHandSecondaryFree()
    {
        return _values.RightHandItemSecondary == null;
    }

    public InventoryItem GetTorsoItem()
    {
        return _values.TorsoItem;
    }
    public InventoryItem GetRightHandItem()
    {
        return _values.RightHandItem;
    }
    public InventoryItem GetLeftHandItem()
    {
        return _values.LeftHandItem;
    }
    public InventoryItem GetRightHandItemSecondary()
    {
        return _values.RightHandItemSecondary;
    }
    public InventoryItem GetLeftHandItemSecondary()
    {
        return _values.LeftHandItemSecondary;
    }

    /// <summary>
    /// Lets the item change itself, then raises ON_EQUIPMENT_CHANGED so stats are read again; no
    /// slot changes.
    /// </summary>
    public void UpgradeItem(InventoryItem item)
    {
        item.Upgrade();

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// Returns only the primary hand items, left before right and skipping empty hands, so the
    /// array has 0, 1 or 2 entries whichever set is active.
    /// </summary>
    public InventoryItem[] EquippedWeapons()
    {
        List<InventoryItem> retVal = new List<InventoryItem>();
        if (_values.LeftHandItem != null)
        {
            retVal.Add(_values.LeftHandItem);
        }
        if (_values.RightHandItem != null)
        {
            retVal.Add(_values.RightHandItem);
        }
        return retVal.ToArray();
    }

    /// <summary>
    /// Compares references against both primary hands, the torso and every implant slot.
    /// </summary>
    public bool IsEquippedPrimary(InventoryItem item)
    {
        if (_values.LeftHandItem == item)
        {
            return true;
        }
        if (_values.RightHandItem == item)
        {
            return true;
        }
        if (_values.TorsoItem == item)
        {
            return true;
        }
        foreach (InventoryItem implant in _values.Implants)
        {
            if (implant == item)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the two secondary hand slots count here.
    /// </summary>
    public bool IsEquippedSecondary(InventoryItem item)
    {
        if (_values.LeftHandItemSecondary == item)
        {
            return true;
        }
        if (_values.RightHandItemSecondary == item)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The old torso item goes back to the loose list and loses its effects before the new one is
    /// slotted and equipped. The new item's effects apply at once because the torso belongs to
    /// neither hand set.
    /// </summary>
    public void EquipTorso(InventoryItem item)
    {
        if (_values.TorsoItem != null)
        {
            _values.InventoryItems.Add(_values.TorsoItem);
            _values.TorsoItem.IsEquipped = false;
            _values.TorsoItem.OnUnequip();
        }
        _values.TorsoItem = item;
        item.IsEquipped = true;
        item.OnEquip();
        _values.InventoryItems.Remove(item);

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }
    /// <summary>
    /// Accepts the item from the loose list or from a secondary hand. When it comes from a
    /// secondary hand, its effects are undone only if the secondary set was active, and
    /// RemoveItemEffects also clears that slot and raises an event. The new left hand item gets
    /// OnEquip only while the primary set is active; otherwise SetWeaponset applies its effects
    /// later.
    /// </summary>
    public void EquipLeftHand(InventoryItem item)
    {
        if (_values.RightHandItemSecondary == item)
        {
            RemoveItemEffects(item, _isUsingSecondaryWeapons);
            _values.RightHandItemSecondary = null;
        }
        else if (_values.LeftHandItemSecondary == item)
        {
            RemoveItemEffects(item, _isUsingSecondaryWeapons);
            _values.LeftHandItemSecondary = null;
        }
        else
        {
            _values.InventoryItems.Remove(item);
        }

        _values.LeftHandItem = item;
        item.IsEquipped = true;
        if (!_isUsingSecondaryWeapons)
        {
            item.OnEquip();
        }


        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }
    /// <summary>
    /// Same steps as EquipLeftHand, for the right primary hand.
    /// </summary>
    public void EquipRightHand(InventoryItem item)
    {
        if (_values.RightHandItemSecondary == item)
        {
            RemoveItemEffects(item, _isUsingSecondaryWeapons);
            _values.RightHandItemSecondary = null;
        }
        else if (_values.LeftHandItemSecondary == item)
        {
            RemoveItemEffects(item, _isUsingSecondaryWeapons);
            _values.LeftHandItemSecondary = null;
        }
        else
        {
            _values.InventoryItems.Remove(item);
        }

        _values.RightHandItem = item;
        item.IsEquipped = true;
        if (!_isUsingSecondaryWeapons)
        {
            item.OnEquip();
        }


        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// Mirror of the primary equip methods: an item taken from a primary hand loses its effects
    /// only if the primary set was active, and OnEquip runs only while the secondary set is active.
    /// </summary>
    public void EquipRightHandSecondary(InventoryItem item)
    {
        if (_values.RightHandItem == item)
        {
            RemoveItemEffects(item, !_isUsingSecondaryWeapons);
            _values.RightHandItem = null;
        }
        else if (_values.LeftHandItem == item)
        {
            RemoveItemEffects(item, !_isUsingSecondaryWeapons);
            _values.LeftHandItem = null;
        }
        else
        {
            _values.InventoryItems.Remove(item);
        }

        _values.RightHandItemSecondary = item;
        item.IsEquipped = false;
        if (_isUsingSecondaryWeapons)
        {
            item.OnEquip();
        }


        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }
    /// <summary>
    /// Same steps as EquipRightHandSecondary, for the left secondary hand.
    /// </summary>
    public void EquipLeftHandSecondary(InventoryItem item)
    {
        if (_values.RightHandItem == item)
        {
            RemoveItemEffects(item, !_isUsingSecondaryWeapons);
            _values.RightHandItem = null;
        }
        else if (_values.LeftHandItem == item)
        {
            RemoveItemEffects(item, !_isUsingSecondaryWeapons);
            _values.LeftHandItem = null;
        }
        else
        {
            _values.InventoryItems.Remove(item);
        }

        _values.LeftHandItemSecondary = item;
        item.IsEquipped = false;
        if (_isUsingSecondaryWeapons)
        {
            item.OnEquip();
        }


        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }
    /// <summary>
    /// Returns false with no change for a non-implant or an occupied slot. The slot must index the
    /// Implants array; an index outside it throws IndexOutOfRangeException.
    /// </summary>
    public bool EquipImplant(InventoryItem item, int slot)
    {
        if (item.Type != InventoryItem.ItemType.IMPLANT)
            return false;

        if (_values.Implants[slot] != null)
            return false;

        _values.Implants[slot] = item;
        item.IsEquipped = true;
        item.OnEquip();
        _values.InventoryItems.Remove(item);

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }

        return true;
    }

    /// <summary>
    /// Returns both primary hands to the loose list without a space check, calling OnUnequip only
    /// if the primary set was active, since only then were their effects applied.
    /// </summary>
    void UnequipBothHands()
    {
        if (_values.LeftHandItem != null)
        {
            _values.InventoryItems.Add(_values.LeftHandItem);
            _values.LeftHandItem.IsEquipped = false;
            if (!_isUsingSecondaryWeapons)
            {
                _values.LeftHandItem.OnUnequip();
            }
            _values.LeftHandItem = null;
        }
        if (_values.RightHandItem != null)
        {
            _values.InventoryItems.Add(_values.RightHandItem);
            _values.RightHandItem.IsEquipped = false;
            if (!_isUsingSecondaryWeapons)
            {
                _values.RightHandItem.OnUnequip();
            }
            _values.RightHandItem = null;
        }
    }

    /// <summary>
    /// Same steps as UnequipBothHands for the secondary set, calling OnUnequip only if the
    /// secondary set was active.
    /// </summary>
    void UnequipBothHandsSecondary()
    {
        if (_values.LeftHandItemSecondary != null)
        {
            _values.InventoryItems.Add(_values.LeftHandItemSecondary);
            _values.LeftHandItemSecondary.IsEquipped = false;
            if (_isUsingSecondaryWeapons)
            {
                _values.LeftHandItemSecondary.OnUnequip();
            }
            _values.LeftHandItemSecondary = null;
        }
        if (_values.RightHandItemSecondary != null)
        {
            _values.InventoryItems.Add(_values.RightHandItemSecondary);
            _values.RightHandItemSecondary.IsEquipped = false;
            if (_isUsingSecondaryWeapons)
            {
                _values.RightHandItemSecondary.OnUnequip();
            }
            _values.RightHandItemSecondary = null;
        }
    }

    /// <summary>
    /// Checks run in this order. First a full loose list, compared against the capacity held by
    /// PlayerData.Instance.Inventory, sells the item at once. Then the autosell rules by rarity
    /// apply, and only if neither sells it is the item stored. Example: with 15 of 15 slots used, a
    /// new item becomes one gold and ON_ADDED_TO_INVENTORY is not raised.
    /// </summary>
    public void AddToInventory(InventoryItem item)
    {
        if(_values.InventoryItems.Count >= PlayerData.Instance.Inventory.MaxInventorySpace)
        {
            SellItem(item);
            return;
        }

        // Rarity tiers are exclusive because unique takes precedence over magic, so a unique item
        // is affected only by AutosellUnique.
        if (AutosellNormal && !item.IsMagic && !item.IsUnique)
        {
            SellItem(item);
            return;
        }
        else if (AutosellMagic && item.IsMagic && !item.IsUnique)
        {
            SellItem(item);
            return;
        }
        else if (AutosellUnique && item.IsUnique)
        {
            SellItem(item);
            return;
        }




        // Only here, for an item that is actually stored, are HasNewItems and the added event set.
        _values.InventoryItems.Add(item);
        HasNewItems = true;


        if (ON_ADDED_TO_INVENTORY != null)
        {
            ON_ADDED_TO_INVENTORY.Invoke(item);
        }
        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// Effects are removed for armour, which is always active, and otherwise only for the set that
    /// is active; the item then joins the loose items with no space check.
    /// </summary>
    public void Unequip(InventoryItem item)
    {
        // A null item returns early, before any event.
        if (item == null)
            return;

        bool doUnequip = false;

        if (IsEquippedPrimary(item) && (!_isUsingSecondaryWeapons || item.Type == InventoryItem.ItemType.ARMOR))
        {
            doUnequip = true;
        }
        else if(IsEquippedSecondary(item) && _isUsingSecondaryWeapons)
        {
            doUnequip = true;
        }

        // Whether or not effects were undone, RemoveItemEffects clears whichever hand or torso
        // slot holds the item.
        RemoveItemEffects(item, doUnequip);
        _values.InventoryItems.Add(item);

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// Follows the same steps as Unequip: effects are undone only for armour or for a hand in the
    /// active set, and the item is added to the loose list.
    /// </summary>
    public void UnassignSecondary(InventoryItem item)
    {
        if (item == null)
            return;

        bool doUnequip = false;

        if (IsEquippedPrimary(item) && (!_isUsingSecondaryWeapons || item.Type == InventoryItem.ItemType.ARMOR))
        {
            doUnequip = true;
        }
        else if (IsEquippedSecondary(item) && _isUsingSecondaryWeapons)
        {
            doUnequip = true;
        }

        RemoveItemEffects(item, doUnequip);
        _values.InventoryItems.Add(item);

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// Undoes effects only when doUnequip is true, but always clears IsEquipped and the first slot
    /// holding the item, checked in the order right, left, torso, left secondary, right secondary.
    /// Implant slots are not touched, and the item is not put back in the loose list; callers do
    /// that when needed.
    /// </summary>
    public void RemoveItemEffects(InventoryItem item, bool doUnequip = true)
    {
        if (doUnequip)
        {
            item.OnUnequip();
        }
        item.IsEquipped = false;
        if (_values.RightHandItem == item)
        {
            _values.RightHandItem = null;
        }
        else if (_values.LeftHandItem == item)
        {
            _values.LeftHandItem = null;
        }
        else if (_values.TorsoItem == item)
        {
            _values.TorsoItem = null;
        }
        else if (_values.LeftHandItemSecondary == item)
        {
            _values.LeftHandItemSecondary = null;
        }
        else if (_values.RightHandItemSecondary == item)
        {
            _values.RightHandItemSecondary = null;
        }

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// Finds the item's implant slot by reference; if no slot holds it, nothing changes and no
    /// event is raised. A slotted implant always has its effects applied, so OnUnequip is called
    /// without checking the active set.
    /// </summary>
    public void RemoveImplantEffects(InventoryItem item)
    {
        int slot = -1;
        for (int i = 0; i < _values.Implants.Length; i++)
        {
            if (_values.Implants[i] == item)
            {
                slot = i;
            }
        }

        if (slot == -1)
            return;

        item.OnUnequip();
        item.IsEquipped = false;
        _values.Implants[slot] = null;


        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    public void UnequipImplant(InventoryItem item)
    {
        RemoveImplantEffects(item);
        // The item goes to the loose list after the slot is cleared, and a second
        // ON_EQUIPMENT_CHANGED reports that final state.
        _values.InventoryItems.Add(item);

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// True as soon as any implant slot is null.
    /// </summary>
    public bool HasFreeImplantSlots()
    {
        foreach (InventoryItem implant in _values.Implants)
        {
            if (implant == null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Undoes effects according to where the item sits: implants and armour always had them
    /// applied, primary hands only while the primary set is active, and secondary hands only while
    /// the secondary set is active. The item then leaves the loose list, which does nothing if it
    /// was not there (as when AddToInventory sells a new item), and earns exactly one gold.
    /// </summary>
    public void SellItem(InventoryItem item)
    {
        if (IsEquippedPrimary(item))
        {
            if (item.Type == InventoryItem.ItemType.IMPLANT)
            {
                RemoveImplantEffects(item);
            }
            else if(item.Type == InventoryItem.ItemType.ARMOR)
            {
                RemoveItemEffects(item, true);
            }
            else
            {
                RemoveItemEffects(item, !_isUsingSecondaryWeapons);
            }
        }
        else if (IsEquippedSecondary(item))
        {
            RemoveItemEffects(item, _isUsingSecondaryWeapons);
        }

        item.IsEquipped = false;
        _values.InventoryItems.Remove(item);
        _values.Gold++;

        if(ON_GOLD_CHANGED != null)
        {
            ON_GOLD_CHANGED();
        }

        if (ON_EQUIPMENT_CHANGED != null)
        {
            ON_EQUIPMENT_CHANGED();
        }
    }

    /// <summary>
    /// Changing the capacity leaves existing loose items in place, even above the new limit.
    /// </summary>
    public int MaxInventorySpace
    {
        get
        {
            return _values.MaxInventorySpace;
        }
        set
        {
            _values.MaxInventorySpace = value;
        }
    }

    /// <summary>
    /// Raises ON_GOLD_CHANGED on every set.
    /// </summary>
    public int Gold
    {
        get
        {
            return _values.Gold;
        }
        set
        {
            _values.Gold = value;
            if(ON_GOLD_CHANGED != null)
            {
                ON_GOLD_CHANGED();
            }
        }
    }



    /// <summary>
    /// Checks the active set: true only when both of its hands hold WEAPON-type items, so a shield
    /// or an empty hand gives false.
    /// </summary>
    public bool HasDualWeaponsEquipped()
    {
        if (!_isUsingSecondaryWeapons)
        {
            if (_values.LeftHandItem != null && _values.LeftHandItem.Type == InventoryItem.ItemType.WEAPON && _values.RightHandItem != null && _values.RightHandItem.Type == InventoryItem.ItemType.WEAPON)
                return true;
        }
        else
        {
            if (_values.LeftHandItemSecondary != null && _values.LeftHandItemSecondary.Type == InventoryItem.ItemType.WEAPON && _values.RightHandItemSecondary != null && _values.RightHandItemSecondary.Type == InventoryItem.ItemType.WEAPON)
                return true;
        }
        

        return false;
    }

    /// <summary>
    /// Always checks the secondary set, whichever set is active.
    /// </summary>
    public bool HasDualWeaponsEquippedSecondary()
    {
        if (_values.LeftHandItemSecondary != null && _values.LeftHandItemSecondary.Type == InventoryItem.ItemType.WEAPON && _values.RightHandItemSecondary != null && _values.RightHandItemSecondary.Type == InventoryItem.ItemType.WEAPON)
            return true;

        return false;
    }

    /// <summary>
    /// True when either primary hand holds an item with Hands above 1;
    /// HasTwohanderEquippedSecondary does the same for the secondary hands.
    /// </summary>
    public bool HasTwohanderEquipped()
    {
        if (_values.RightHandItem != null && _values.RightHandItem.Hands > 1)
        {
            return true;
        }

        if (_values.LeftHandItem != null && _values.LeftHandItem.Hands > 1)
        {
            return true;
        }

        return false;
    }

    public bool HasTwohanderEquippedSecondary()
    {
        if (_values.RightHandItemSecondary != null && _values.RightHandItemSecondary.Hands > 1)
        {
            return true;
        }

        if (_values.LeftHandItemSecondary != null && _values.LeftHandItemSecondary.Hands > 1)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Reads only the primary left hand. A SHIELD there is cast to BaseShield, and its BaseDefense
    /// to ShieldArmor, for the ArmorValue; every other case gives 0.
    /// </summary>
    public float ShieldArmorValue()
    {
        if (_values.LeftHandItem != null)
        {
            if (_values.LeftHandItem.Type == InventoryItem.ItemType.SHIELD)
            {
                return ((_values.LeftHandItem as BaseShield).BaseDefense as ShieldArmor).ArmorValue;
            }
        }

        return 0;
    }
}
