/*
 * Active skill that immobilizes up to three of the nearest enemies within range 5, for a time that
 * grows with level, on a 15-second cooldown.
 */
using UnityEngine;

public class Intimidation : Skill
{
    public Intimidation()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Intimidate";
        _isPassive = false;
        _coolDownTime = 15.0f;
        _numTargets = 3;
        _range = 5;
        _skillDescription = "Scare off enemies with a menacing growl, causing them to halt their approach.";
        _iconResource = "powah_intimidation";
    }
    
    public override string SpecForLevel(int level)
    {
        return "Duration: " + StunDuration(level).ToString();
    }
    
    float StunDuration(int level)
    {
        // Level 0 gives 1 second and level 3 gives 1.99 seconds.
        return 1.0f + (level * 0.33f);
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }
        
        // Intimidation
        foreach (Enemy e in _availableEnemies)
        {
            // These enemies were fetched by CanUseSkill during the base call.
            e.Immobilize(StunDuration(_currentLevel));
        }
        
        return true;
    }
}
