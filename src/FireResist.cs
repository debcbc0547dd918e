/*
 * Passive skill whose level setter keeps the player's fire resistance in step with its level, at
 * 0.05 per level.
 */
using UnityEngine;

public class FireResist : Skill
{
    public FireResist()
    {
    
    }

    public override void Init()
    {
        base.Init();
        _skillName = "Fire resist";
        _isPassive = true;
        _skillDescription = "Passively increases the cyborc's fire defense.";
        _iconResource = "mech_fireresist";
    }

    public override string SpecForLevel(int level)
    {
        return "+" + DefMultiplier(level)*100.0f + "% FIRE RES";
    }
    
    float DefMultiplier(int level)
    {
        return 0.05f * level;
    }

    public override int CurrentLevel
    {
        get {return _currentLevel;}
        set {
            // Removing the old bonus before adding the new one allows a change in either
            // direction; going from level 2 to 3 subtracts 0.1 and adds 0.15.
            PlayerData.Instance.Stats.ResistanceFire -= DefMultiplier(_currentLevel);
            _currentLevel = value;
            PlayerData.Instance.Stats.ResistanceFire += DefMultiplier(_currentLevel);
        }
    }
}
