/*
 * Active skill that adds twice its level to each damage entry and applies the result to the
 * nearest enemy within range 2, on a ten-second cooldown.
 */
using UnityEngine;

public class Bash : Skill
{
    public Bash()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Bash";
        _isPassive = false;
        _coolDownTime = 10.0f;
        _numTargets = 1;
        _range = 2;
        _skillDescription = "Brutally bash the enemy with increased force, causing extra damage.";
        _iconResource = "powah_bash";
    }

    public override string SpecForLevel(int level)
    {
        return "+" + (level*2).ToString() + " DMG";
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }
        
        // Increases the damage for this by our current level...
        foreach (Enemy e in _availableEnemies)
        {
            foreach (Damage d in baseDamage) 
            {
                // The caller's Damage objects are changed in place, because a foreach variable can
                // only be modified this way when Damage is a class; at level 3 each entry gains 6.
                d.Value += _currentLevel*2;
            }
            e.TakeDamage(baseDamage, true);
        }
        
        return true;
    }
}
