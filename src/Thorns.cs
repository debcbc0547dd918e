using UnityEngine;

/// <summary>
/// Active skill that sets its name, description and icon over the base defaults; using it runs only
/// the base cooldown check and effect, and its level setter stores the value with no stat change.
/// </summary>
public class Thorns : Skill
{
    public Thorns()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Thorns";
        _isPassive = false;
        _skillDescription = "Deal damage to attackers based on the cyborc's physical resistance.";
        _iconResource = "def_thorns";
    }
    
    public override string SpecForLevel(int level)
    {
        return "+ N/A";
    }
    
    float DefMultiplier(int level)
    {
        return 0.05f * level;
    }
    
    public override int CurrentLevel
    {
        get {return _currentLevel;}
        set {_currentLevel = value;}
    }
}
