/*
 * Basic attack with no cooldown and no effect, applying the unmodified damage to the nearest enemy
 * within range 2.
 */
using UnityEngine;

public class DefaultAttack : Skill
{
    public DefaultAttack()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _isPassive = false;
        _coolDownTime = 0.0f;
        _effectResource = null;
        _skillName = "Default attack";
        _numTargets = 1;
        _range = 2;
        // Requiring targets makes CanUseSkill refuse the attack when no living enemy is in range.
        _requiresTargets = true;
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }
        
        foreach (Enemy e in _availableEnemies)
        {
            e.TakeDamage(baseDamage, true);
        }
        
        return true;
    }
}
