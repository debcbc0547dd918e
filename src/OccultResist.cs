/*
 * Passive skill whose level setter keeps the player's occult resistance matched to its level,
 * adding 0.05 per level.
 */
using UnityEngine;

public class OccultResist : Skill
{
    public OccultResist()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Occult resist";
        _isPassive = true;
        _skillDescription = "Passively increases the cyborc's occult defense.";
        _iconResource = "mech_occultresist";
    }
    
    public override string SpecForLevel(int level)
    {
        return "+" + DefMultiplier(level)*100.0f + "% OCC RES";
    }
    
    float DefMultiplier(int level)
    {
        return 0.05f * level;
    }
    
    public override int CurrentLevel
    {
        get {return _currentLevel;}
        set {
            // The old level's bonus is taken off before the new one is added, so raising the level
            // from 1 to 4 subtracts 0.05 and adds 0.2.
            PlayerData.Instance.Stats.ResistanceOccult -= DefMultiplier(_currentLevel);
            _currentLevel = value;
            PlayerData.Instance.Stats.ResistanceOccult += DefMultiplier(_currentLevel);
        }
    }
}
