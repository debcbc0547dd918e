/*
 * Active skill that adds half its level to the player's damage multiplier and attack speed, then
 * schedules a callback through PlayerData ten seconds later that subtracts the same amounts.
 */
using UnityEngine;

public class Rage : Skill
{
    float _strBuff = 0;
    float _iasBuff = 0;
    float _duration = 10.0f;

    public Rage()
    {
    
    }
    
    public override void Init()
    {
        base.Init();
        _skillName = "Blinding Rage";
        _isPassive = false;
        _coolDownTime = 25.0f;
        _numTargets = 1;
        _range = 5;
        _skillDescription = "Go crazy! Increases damage and attack speed for a period of time.";
        _iconResource = "powah_rage";
    }
    
    public override string SpecForLevel(int level)
    {
        string s = BuffValue(level).ToString();
        return "+" + s + " DMG, +" + s + " ASPD, +" + s + " MSPD";
    }
    
    float BuffValue(int level)
    {
        return level/2f;
    }
    
    public override bool UseSkill(Damage[] baseDamage) {
        if (!base.UseSkill(baseDamage)) {
            return false;
        }
        
        // The amounts are kept in fields so that OnTimeout removes exactly what was added, even if
        // the level changes meanwhile; level 3 adds 1.5 to each.
        _strBuff = BuffValue(_currentLevel);
        _iasBuff = BuffValue(_currentLevel);
        
        PlayerData.Instance.Stats.DamageMultiplier += _strBuff;
        PlayerData.Instance.Stats.IncreasedAttackSpeed += _iasBuff;
        
        // PlayerData runs the coroutine because Skill is not a MonoBehaviour and cannot start one
        // itself.
        PlayerData.Instance.StartCoroutine(PlayerData.Instance.DelayedCallback(_duration, OnTimeout));
        
        return true;
    }
    
    void OnTimeout()
    {
        Debug.Log("Timed out");
        PlayerData.Instance.Stats.DamageMultiplier -= _strBuff;
        PlayerData.Instance.Stats.IncreasedAttackSpeed -= _iasBuff;
    }
}
