/*
 * Sets damage multiplier 12 before base setup, then sets hit chance 70, its visuals, the display
 * name "Brutal cleaver" and attack speed 1.0.
 */
using UnityEngine;

[System.Serializable]
public class WarlordsCleaver : BaseTwoHander
{
    public override void Init(int iLevel, int grade)
    {
        _damageMultiplier = 12;

        base.Init(iLevel, grade);

        _hitChance.Init(70);

        _resourceModel = "Weapons/warlordscleaver";
        _resourceIcon = "Weapons/warlordscleaver";
        _name = "Brutal cleaver";
        _attackSpeed = 1.0f;
    }
}
