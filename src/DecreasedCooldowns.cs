/*
 * Passive skill that sets only its passive flag, icon and N/A text over the base defaults; its
 * level is stored with no stat effect.
 */
using UnityEngine;

public class DecreasedCooldowns : Skill
{
    public DecreasedCooldowns()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "N/A";
        _isPassive = true;
        _skillDescription = "N/A";
        _iconResource = "mech_decreasedcooldowns";
    }
    
    public override string SpecForLevel(int level)
    {
        return "+ N/A";
    }
    
    public override int CurrentLevel
    {
        get {return _currentLevel;}
        set {_currentLevel = value;}
    }
}
