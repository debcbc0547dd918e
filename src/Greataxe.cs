/*
 * Greataxe sets damage multiplier 8 before base setup, then sets hit chance 65, its visuals and
 * name, and attack speed 1.2.
 */
using UnityEngine;

[System.Serializable]
public class Greataxe : BaseTwoHander
{
    public override void Init(int iLevel, int grade)
    {
        _damageMultiplier = 8;

        base.Init(iLevel, grade);

        _hitChance.Init(65);

        _resourceModel = "Weapons/greataxe";
        _resourceIcon = "Weapons/greataxe";
        _name = "Greataxe";
        _attackSpeed = 1.2f;
    }
}
