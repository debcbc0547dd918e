/*
 * Warscythe sets damage multiplier 11 before base setup, then sets hit chance 70, its visuals and
 * name, and attack speed 0.9.
 */
using UnityEngine;

[System.Serializable]
public class Warscythe : BaseTwoHander
{
    public override void Init(int iLevel, int grade)
    {
        _damageMultiplier = 11;

        base.Init(iLevel, grade);

        _hitChance.Init(70);

        _resourceModel = "Weapons/warscythe";
        _resourceIcon = "Weapons/warscythe";
        _name = "Warscythe";
        _attackSpeed = 0.9f;
    }
}
