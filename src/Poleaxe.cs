/*
 * Poleaxe sets damage multiplier 9 before base setup, then sets hit chance 70, its visuals and
 * name, and attack speed 1.0.
 */
using UnityEngine;

[System.Serializable]
public class Poleaxe : BaseTwoHander
{
    public override void Init(int iLevel, int grade)
    {
        _damageMultiplier = 9;

        base.Init(iLevel, grade);

        _hitChance.Init(70);

        _resourceModel = "Weapons/poleaxe";
        _resourceIcon = "Weapons/poleaxe";
        _name = "Poleaxe";
        _attackSpeed = 1.0f;
    }
}
