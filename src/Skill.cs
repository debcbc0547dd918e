/*
 * Base class for player skills. Init resets shared defaults that subclasses then override.
 * CanUseSkill checks passivity, nearby targets and cooldown. UseSkill requires that check to pass,
 * plays the effect and records the use time before a subclass applies its own results. The static
 * factories build and initialize the passive list, the active list and the default attack.
 */
using UnityEngine;

public class Skill
{
    public enum SkillType 
    {
		POWAH,
		SNEAKY,
		VOODOO,
		MECH
	};

    /// <summary>
    /// Upper bound checked only by IsMaxLevel.
    /// </summary>
    protected const int MAX_LEVEL = 10;

    protected SkillType _type;
    protected string _effectPrefab;
    protected string _skillName;
    protected string _skillDescription;
    protected bool _isPassive;

    protected int _currentLevel;
    protected float _coolDownTime;
    protected float _timeLastUsed;

    protected string _effectResource;

    protected Enemy[] _availableEnemies;
    
    protected string _iconResource;
    

    protected bool _requiresTargets;

    protected int _numTargets = 1;

    protected int _range = 1;
    
    public string SkillName 
    {
        get {
            return _skillName;
        }
    }

    void Start()
    {
        
    }
    
    public float CooldownTime 
    {
        get {
            return _coolDownTime;
        }
    }
    
    public virtual void Init()
    {
        // A time far in the past lets the first use pass the cooldown check at once.
        _timeLastUsed = -100000000.0f;
        _coolDownTime = 2.0f;
        _currentLevel = 0;
        _effectResource = "default_skill";
        _skillName = "Default skill";
        _skillDescription = "Skill description.";
        _requiresTargets = false;
    }

    /// <summary>
    /// Returns whether or not this skill can be used
    /// Includes checks for cooldowns, availability of enemies
    /// within specified range, etc
    /// </summary>
    /// <returns></returns>
    public bool CanUseSkill()
    {
        if (_isPassive)
        {
            return false;
        }
        
        // Get the closest enemy within our range and see if we
        // have enough targets for the skill
        _availableEnemies = LevelGenerator.Instance.GetClosestEnemy(_numTargets, _range);
        
        if (_requiresTargets)
        {
            // Skills with no targets skip the null and empty checks.
            if (_numTargets > 0)
            {
                if (_availableEnemies == null)
                {
                    return false;
                }

                if (_availableEnemies.Length == 0)
                {
                    return false;
                }
                
            }
            
        	// The skill is usable only if at least one fetched enemy is alive; an empty list
        	// counts as all dead.
        	bool allDead = true;
            foreach (Enemy e in _availableEnemies)
            {
                if (!e.IsDead)
                {
                    allDead = false;
                    break;
                }
            }

            if (allDead)
            {
                return false;
            }
        }
        
        // With a 10-second cooldown last used at time 5, the skill is ready again from time 15.
        return (Time.time >= _timeLastUsed + _coolDownTime); 
    }
    
    public virtual bool UseSkill(Damage[] baseDamage)
    {
        if (!CanUseSkill())
        {
            return false;
        }
        
        // Plays the effect (if we have one?)
        if (_effectResource != null) {
            SkillEffects.Instance.LoadPlayerEffect(_effectResource, 5.0f);
        }
        
        // The time is recorded only after every check passes, so failed attempts do not start the
        // cooldown.
        _timeLastUsed = Time.time;
        return true;
    }
    
    public float CooldownLeft()
    {
        // Goes negative once the skill is ready; if it was used at 5 with a 10-second cooldown, at
        // time 12 this returns 3.
        return _coolDownTime - (Time.time - _timeLastUsed);
    }
    
    public virtual int CurrentLevel
    {
        get {return _currentLevel;}
        set {_currentLevel = value;}
    }
    
    public bool IsMaxLevel()
    {
        return _currentLevel >= MAX_LEVEL;
    }
    
    public bool IsPassive
    {
        get {
            return _isPassive;
        }
    }
    
    public string SkillDescription
    {
        get {return _skillDescription;}
    }
    
    public string IconResource
    {
        get {return _iconResource;}
    }

    public virtual string SpecForLevel(int level)
    {
        return "Spec for level!";
    }

    public static Skill[] InitSkills() 
    {
        // Each call builds fresh instances, so every caller gets its own skill state.
        Skill[] _skillList = {new PassiveSkills.IncreasedDamage(), new PassiveSkills.IncreasedHitChance(), 
			new PassiveSkills.IncreasedArmor(), new PassiveSkills.OneHandedWeapons(), new PassiveSkills.TwoHandedWeapons(),
			new PassiveSkills.Health(), new PassiveSkills.IncreasedMaxArmor(), new PassiveSkills.AttackSpeed(), new PassiveSkills.Shields(),
			new PassiveSkills.IncreasedMaxToHit(), new PassiveSkills.ResistAll(), new PassiveSkills.LifeLeech(),
			new PassiveSkills.Regeneration(), new PassiveSkills.IncreasedMaxResists()};

        foreach (Skill skill in _skillList) {
            skill.Init();
        }

        return _skillList;
    }

    public static Skill[] InitActiveSkills() 
    {
        Skill[] _skillList = {new Bash(), new Smash(), new Rage(),
            new RockHard(), new Intimidation(), new Heal()};
        
        foreach (Skill skill in _skillList) {
            skill.Init();
        }
        
        return _skillList;
    }

    public static Skill InitDefaultAttack()
    {
        DefaultAttack da = new DefaultAttack();
        // Init must run before use because the constructors leave the fields unset.
        da.Init();
        return da;
    }
}
