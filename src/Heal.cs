/*
 * Active skill with a 30-second cooldown and no targets that restores fifteen percent of the
 * player's real maximum health per level.
 */
using UnityEngine;

public class Heal : Skill
{
    public Heal()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "First aid";
        _isPassive = false;
        _skillDescription = "First aid";
        _iconResource = "def_heal";
        _coolDownTime = 30.0f;
        _numTargets = 0;
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }
        
        // At level 2 with 200 real max health, this adds 60.
        PlayerData.Instance.Stats.CurrentHealth += _currentLevel * 0.15f * PlayerData.Instance.Stats.RealMaxHealth;

        return true;
    }
}
