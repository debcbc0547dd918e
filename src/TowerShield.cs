/*
 * Tower shield sets _baseValue 5 before base Init, because the upgrades read it, then sets its own
 * model, icon and name.
 */
using UnityEngine;

[System.Serializable]
public class TowerShield : BaseShield
{
    public override void Init(int iLevel, int grade)
    {
        _baseValue = 5;

        base.Init(iLevel, grade);

        _itemType = ItemType.SHIELD;
        _resourceModel = "Shields/towershield";
        _resourceIcon = "Shields/towershield";
        _name = "Tower shield";
    }
}
