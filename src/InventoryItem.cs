/*
 * Serves as the base for all items. A subclass Init override sets the type, visuals and stats,
 * then calls base Init, which resets the equipped flag and speed penalty and stores grade and item
 * level. Properties are added through AssignProperty, which uses the stored grade. OnEquip and
 * OnUnequip switch every property's IsActive and add or remove this item's attack speed and
 * penalty on the PlayerData singleton's stats. Neither method changes IsEquipped; that flag is set
 * only through its property.
 */
using UnityEngine;
using System.Collections.Generic;

//  Base of all items
[System.Serializable]
public class InventoryItem
{

    public enum ItemType
    {
        WEAPON,
        ARMOR,
        IMPLANT,
        SHIELD
    }

    protected int _iLevel;          //  Item level : how well this item sustains in the competition with enemies
    protected ItemType _itemType;
    protected string _name;
    protected string _resourceModel;
    protected string _resourceIcon;
    protected int _hands;           //  How many hands are needed, if it's a weapon
    protected float _attackSpeed;
    protected float _speedPenalty;  //  Armor: how much to reduce attack speed
    protected bool _isEquipped;
    protected int _grade;           //  Item grade : how much magic it contains

    /// <summary>
    /// The list is created with the object, so a subclass Init can add properties before base Init
    /// runs; base Init does not clear it.
    /// </summary>
    protected List<ItemProperty> _properties = new List<ItemProperty>();

    protected bool _isMagic;
    protected bool _isUnique;       //  Unique items: the special variant of magical items

    public ItemType Type { get { return _itemType; } }
    public string Name { get { return _name; } }
    public string ResourceModel { get { return _resourceModel; } }
    public string ResourceIcon { get { return _resourceIcon; } }
    public int Hands { get { return _hands; } }
    public float AttackSpeed { get { return _attackSpeed; } }
    public float SpeedPenalty { get { return _speedPenalty; } }
    public bool IsEquipped { get { return _isEquipped; } set { _isEquipped = value; } }
    public List<ItemProperty> Properties { get { return _properties; } }
    public bool IsMagic { get { return _isMagic; } set { _isMagic = value; } }
    public bool IsUnique { get { return _isUnique; } set { _isUnique = value; } }
    public int Grade { get { return _grade; }  set { _grade = value; } }
    public int ILevel { get { return _iLevel; } }

    /// <summary>
    /// Overrides must call this. Any speed penalty set before the call is reset to 0, and grade and
    /// level are overwritten with the arguments.
    /// </summary>
    public virtual void Init(int iLevel, int grade)
    {
        _isEquipped = false;
        _speedPenalty = 0;
        _grade = grade;
        _iLevel = iLevel;

        Debug.Log("Item init, iLevel, grade: " + iLevel + ", " + grade);
    }

    public virtual void Upgrade()
    {
        
    }

    /// <summary>
    /// The property gets the current _grade, so call this after Init: on a grade-3 item the
    /// property receives Init(3).
    /// </summary>
    public virtual void AssignProperty(ItemProperty property)
    {
        property.Init(_grade);
        _properties.Add(property);
    }

    public virtual void OnEquip()
    {
        if (_properties != null)
        {
            foreach (ItemProperty property in _properties)
            {
                property.IsActive = true;
            }
        }

        // Only positive values change the player's stats. Equipping a weapon with _attackSpeed 1.2
        // raises BaseAttackSpeed by 1.2, and unequipping lowers it by 1.2. Calling OnEquip twice
        // without OnUnequip adds the speed twice.
        if (_speedPenalty > 0)
        {
            PlayerData.Instance.Stats.BaseAttackSpeed -= _speedPenalty;
        }

        if (_attackSpeed > 0)
        {
            PlayerData.Instance.Stats.BaseAttackSpeed += _attackSpeed;
        }
    }

    public virtual void OnUnequip()
    {
        if (_properties != null)
        {
            foreach (ItemProperty property in _properties)
            {
                property.IsActive = false;
            }
        }

        // Reverses the OnEquip adjustments, so an equip followed by an unequip leaves
        // BaseAttackSpeed where it started.
        if (_speedPenalty > 0)
        {
            PlayerData.Instance.Stats.BaseAttackSpeed += _speedPenalty;
        }

        if (_attackSpeed > 0)
        {
            PlayerData.Instance.Stats.BaseAttackSpeed -= _attackSpeed;
        }
    }
}
