/*
 * Active skill that turns each damage entry into fire and scales it by one plus a fifth of the
 * level before it strikes the nearest enemy within range 2, on a one-second cooldown.
 */
using UnityEngine;

public class FireByFriction : Skill
{
    public FireByFriction()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Fire by Friction";
        _isPassive = false;
        _coolDownTime = 1.0f;
        _numTargets = 1;
        _range = 2;
        _skillDescription = "This cyborc strikes so swiftly that the wounds of his adversaries become ablaze! Converts some of your physical damage to fire.";
        _iconResource = "powah_friction";
    }

    public override string SpecForLevel(int level)
    {
        // Level 3 gives a multiplier of 0.6, shown as roughly a 60 percent fire bonus.
        return "+" + (FireDamageMultiplier(level) * 100.0f).ToString() + "% FIRE DMG";
    }

    float FireDamageMultiplier(int level)
    {
        return (level * 0.2f);
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }
        
        // Turns the damage to fire and raises it by the spec's percentage (one target only)...
        foreach (Enemy e in _availableEnemies)
        {
            foreach (Damage d in baseDamage) 
            {
                // At level 3 each entry is multiplied by 1.6 and retyped as fire; the caller's
                // Damage objects change in place.
                d.Value *= 1 + FireDamageMultiplier(_currentLevel);
                d.Type = Damage.DamageType.FIRE;
            }
            
            e.TakeDamage(baseDamage, true);
        }
        
        return true;
    }
}
