/*
 * Passive skill that sets only its passive flag, icon and N/A text; the level it stores has no
 * stat effect.
 */
using UnityEngine;

public class ImplantBoost : Skill
{
    public ImplantBoost()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "N/A";
        _isPassive = true;
        _skillDescription = "N/A";
        _iconResource = "mech_implantboost";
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
