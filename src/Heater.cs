/*
 * Heater sets _baseValue 8 before base Init, then sets its model and icon and the display name
 * "Steelwall".
 */
using UnityEngine;

[System.Serializable]
public class Heater : BaseShield
{
    public override void Init(int iLevel, int grade)
    {
        _baseValue = 8;

        base.Init(iLevel, grade);

        _itemType = ItemType.SHIELD;
        _resourceModel = "Shields/heater";
        _resourceIcon = "Shields/heater";
        _name = "Steelwall";
    }
}
