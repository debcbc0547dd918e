/*
 * Kite shield sets _baseValue 7 before base Init, because the upgrades read it, then sets its own
 * model, icon and name.
 */
using UnityEngine;

[System.Serializable]
public class KiteShield : BaseShield
{
    public override void Init(int iLevel, int grade)
    {
        _baseValue = 7;

        base.Init(iLevel, grade);

        _itemType = ItemType.SHIELD;
        _resourceModel = "Shields/kiteshield";
        _resourceIcon = "Shields/kiteshield";
        _name = "Kite shield";
    }
}
