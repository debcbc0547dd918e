/*
 * Defender sets _baseValue 6 before base Init, because the upgrades read it, then sets its own
 * model, icon and name.
 */
using UnityEngine;

[System.Serializable]
public class Defender : BaseShield
{
    public override void Init(int iLevel, int grade)
    {
        _baseValue = 6;

        base.Init(iLevel, grade);

        _itemType = ItemType.SHIELD;
        _resourceModel = "Shields/defender";
        _resourceIcon = "Shields/defender";
        _name = "Defender";
    }
}
