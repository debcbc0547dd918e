/*
 * Voulge sets damage multiplier 10 before base setup, then sets hit chance 65, its visuals and
 * name, and attack speed 1.0.
 */
using UnityEngine;

[System.Serializable]
public class Voulge : BaseTwoHander
{
    public override void Init(int iLevel, int grade)
    {
        _damageMultiplier = 10;

        base.Init(iLevel, grade);

        _hitChance.Init(65);

        _resourceModel = "Weapons/voulge";
        _resourceIcon = "Weapons/voulge";
        _name = "Voulge";
        _attackSpeed = 1.0f;
    }
}
