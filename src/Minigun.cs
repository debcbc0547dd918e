/*
 * Active skill with only an icon and N/A text; using it applies the base two-second cooldown and
 * default effect, and its stored level changes nothing.
 */
using UnityEngine;

public class Minigun : Skill
{
    public Minigun()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "N/A";
        _isPassive = false;
        _skillDescription = "N/A";
        _iconResource = "mech_minigun";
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
