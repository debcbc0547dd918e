/*
 * Wooden shield sets _baseValue 4 before base Init, because the upgrades read it, then sets its
 * own model, icon and name.
 */
using UnityEngine;

[System.Serializable]
public class WoodenShield : BaseShield
{
    public override void Init(int iLevel, int grade)
    {
        _baseValue = 4;

        base.Init(iLevel, grade);

        _itemType = ItemType.SHIELD;
        _resourceModel = "Shields/woodenshield";
        _resourceIcon = "Shields/woodenshield";
        _name = "Wooden shield";
    }
}
