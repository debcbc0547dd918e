/*
 * Active area skill that raises each damage entry once by a quarter per level and applies it to up
 * to three of the nearest enemies within range 4, on a ten-second cooldown.
 */
using UnityEngine;

public class Smash : Skill
{
    public Smash()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Smash";
        _isPassive = false;
        _coolDownTime = 10.0f;
        _numTargets = 3;
        _range = 4;
        _skillDescription = "A powerful attack that causes the ground to shake and deals extra damage to multiple enemies.";
        _iconResource = "powah_smash";
    }

    public override string SpecForLevel(int level)
    {
        return "+" + (DamageCalc(level) * 100.0f).ToString() + "% DMG";
    }

    float DamageCalc(int level)
    {
        return (level * 0.25f);
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }

        // Raises the damage by the spec's percentage, once for every target.
        foreach (Damage d in baseDamage)
        {
            // Scaled before the enemy loop so every target takes the same amount; level 2
            // multiplies by 1.5 and changes the caller's Damage objects in place.
            d.Value *= 1 + DamageCalc(_currentLevel);
        }
        foreach (Enemy e in _availableEnemies)
        {
            e.TakeDamage(baseDamage, true);
        }
        
        return true;
    }
}
