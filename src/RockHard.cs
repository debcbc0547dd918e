/*
 * Active skill that adds 0.075 armor per level to the player on use and removes the bonus ten
 * seconds later through a callback on PlayerData, on a 20-second cooldown.
 */
using UnityEngine;

public class RockHard : Skill
{
    float _defBonus = 0;
    float _duration = 10.0f;

    public RockHard()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Rock Hard";
        _isPassive = false;
        _coolDownTime = 20.0f;
        _numTargets = 1;
        _range = 1;
        _skillDescription = "The cyborc will flex his mighty muscles and rock out hard for increased defense for a period of time.";
        _iconResource = "def_rockhard";
    }

    float DefenseMulti(int level)
    {
        return level * 0.075f;
    }

    public override string SpecForLevel(int level)
    {
        // Level 4 gives 0.3, shown as a 30 percent armor bonus.
        return "+" + (DefenseMulti(level) * 100.0f).ToString() + "% armor";
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }
        // Kept in a field so that OnTimeout subtracts the same value even if the level changes
        // before it runs.
        _defBonus = DefenseMulti(CurrentLevel);

        PlayerData.Instance.Stats.Armor += _defBonus;

        PlayerData.Instance.StartCoroutine(PlayerData.Instance.DelayedCallback(_duration, OnTimeout));
        return true;
    }

    void OnTimeout()
    {
        PlayerData.Instance.Stats.Armor -= _defBonus;
    }
}
