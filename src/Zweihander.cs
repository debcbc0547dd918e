/*
 * Zweihander sets damage multiplier 7 before base setup, then sets hit chance 70, its visuals and
 * name, and attack speed 1.4.
 */
using UnityEngine;

[System.Serializable]
public class Zweihander : BaseTwoHander
{
    public override void Init(int iLevel, int grade)
    {
        _damageMultiplier = 7;

        base.Init(iLevel, grade);

        _hitChance.Init(70);

        _resourceModel = "Weapons/zweihander";
        _resourceIcon = "Weapons/zweihander";
        _name = "Zweihander";
        _attackSpeed = 1.4f;
    }
}
