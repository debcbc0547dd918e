/*
 * Buckler sets _baseValue 3 before base Init, because the upgrades read it, and afterwards
 * replaces the lid model, icon and name.
 */
using UnityEngine;

[System.Serializable]
public class Buckler : BaseShield
{
    public override void Init(int iLevel, int grade)
    {
        _baseValue = 3;

        base.Init(iLevel, grade);

        _itemType = ItemType.SHIELD;
        _resourceModel = "Shields/buckler";
        _resourceIcon = "Shields/buckler";
        _name = "Buckler";
    }
}
