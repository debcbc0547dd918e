/*
 * Pitchfork sets damage multiplier 7 before base setup, then sets hit chance 70, its visuals and
 * name, two hands, and attack speed 1.3.
 */
using UnityEngine;

[System.Serializable]
public class Pitchfork : BaseTwoHander
{
    public override void Init(int iLevel, int grade)
    {
        _damageMultiplier = 7;

        base.Init(iLevel, grade);

        _hitChance.Init(70);

        _resourceModel = "Weapons/pitchfork";
        _resourceIcon = "Weapons/pitchfork";
        _name = "Pitchfork";
        _hands = 2;
        _attackSpeed = 1.3f;
    }
}
