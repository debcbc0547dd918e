/*
 * Active skill with N/A text and an icon only; use runs the base two-second cooldown and default
 * effect, and its level does nothing.
 */
using UnityEngine;

public class LazerEyes : Skill
{
    public LazerEyes()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "N/A";
        _isPassive = false;
        _skillDescription = "N/A";
        _iconResource = "mech_lazereyes";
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
