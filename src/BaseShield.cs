/*
 * Gives shields a ShieldArmor property whose value grows with grade. Init adds that property, then
 * calls Upgrade once per grade. Each Upgrade raises _grade, sets armor to _baseValue + _grade - 1
 * and re-initialises the other properties. It unequips and re-equips an equipped shield around
 * this change. Subclasses set _baseValue before calling Init.
 */
using UnityEngine;

[System.Serializable]
public class BaseShield : InventoryItem
{

    protected ItemProperty _baseDefense;            //  Dedicated property of all shields
    protected int _baseValue = 1;

    public ItemProperty BaseDefense { get { return _baseDefense; } }

    public override void Init(int iLevel, int grade)
    {
        _baseDefense = new ShieldArmor();
        _properties.Add(_baseDefense);
        _itemType = ItemType.SHIELD;
        _resourceModel = "Shields/lid";
        _resourceIcon = "Shields/lid";
        _name = "Lid";

        // On a new shield with _baseValue 3 and grade 2, armor becomes 3 and then 4. With grade 0
        // the armor property is never initialised here.
        for (int i = 0; i < grade; i++)
        {
            Upgrade();
        }

        base.Init(iLevel, grade);
    }

    public override void Upgrade()
    {
        base.Upgrade();

        if (IsEquipped) OnUnequip();

        _grade++;
        _baseDefense.Init(_baseValue + (_grade - 1));

        foreach (ItemProperty property in _properties)
        {
            if (!(property is ShieldArmor))
            {
                property.Init(_grade);
            }
        }

        if (IsEquipped) OnEquip();
    }
}
