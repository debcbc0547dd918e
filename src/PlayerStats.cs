/*
 * Holds the player's combat and progression numbers, derives capped and scaled values from them,
 * and reports changes through public delegate fields. Saved progress such as experience, level,
 * stat points, kill counts, warp values and enemy seeds lives in a serializable ValuesContainer
 * reached through Values. Multipliers, resistances and bonus damage are plain fields on this
 * object. Most setters store the value first and then invoke the matching ON_* delegate if anyone
 * subscribed, so listeners read the updated derived values. Several calculations read
 * PlayerData.Instance's inventory and skills, so that singleton must exist first. InitNewCharacter
 * or Init must run before health matters, because the health and battery multipliers start at
 * zero.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System;

public class PlayerStats {

	/// <summary>
	/// Each delegate type below backs one public ON_* field; the fields stay null until something
	/// subscribes, which is why every call site checks for null first.
	/// </summary>
	public delegate void HealthChanged(float currentHealth, float maxHealth);
	public delegate void BatteryChanged(int currentBattery, int maxBattery);
	public delegate void LevelledUp(int currentLevel);
    public delegate void DungeonLevelChanged(int dungeonLevel);
    public delegate void ExperienceGained(int experienceGained, int currentExperience, int experienceForNextLevel);
	public delegate void StatPointsChanged(int unusedPoints);
    public delegate void WarpTimeChanged(int warpTime);
    public delegate void EnemyUnlocked();
    public delegate void ArmorBlock();
    public delegate void DoSave();
    public delegate void HighDamage(Damage.DamageType type);
    public delegate void KillCountChanged();

    public HealthChanged ON_HEALTH_CHANGED;
	public BatteryChanged ON_BATTERY_CHANGED;
	public LevelledUp ON_LEVELLED_UP;
    public DungeonLevelChanged ON_DUNGEON_LEVEL_CHANGED;
	public ExperienceGained ON_EXPERIENCE_GAINED;
	public StatPointsChanged ON_STATPOINTS_CHANGED;
    public WarpTimeChanged ON_WARPTIME_CHANGED;
    public EnemyUnlocked ON_ENEMY_UNLOCKED;
    public ArmorBlock ON_ARMOR_BLOCK;
    public DoSave ON_DO_SAVE;
    public HighDamage ON_HIGH_DAMAGE;
    public KillCountChanged ON_KILLCOUNT_CHANGED;

    /// <summary>
    /// Inclusive upper bounds for the index pools in SetEnemySeed: 0–8 gives nine monster indices
    /// and 0–4 gives five boss indices.
    /// </summary>
    public const int MAX_MONSTER_INDEX = 8;
    public const int MAX_BOSS_INDEX = 4;
    
	private float _currentHealth;
    private int _currentBattery;
	private int _dungeonLevel;
	private float _healthRegeneration;
    private float _lifeLeech;
    private float _increasedAttackSpeed;

    /// <summary>
    /// Everything grouped here is swapped as one object through the Values property; the fields
    /// outside it are not included.
    /// </summary>
    private PlayerStats.ValuesContainer _values = new PlayerStats.ValuesContainer();
	private int _bossInterval = 13;
	private int _batteryRegeneration = 2;
    /// <summary>
    /// Shared base cap: each resistance, Armor and RealToHit is limited to 0.8 plus its own Max*
    /// bonus.
    /// </summary>
    private float _baseMax = (0.8f);
    private float _oneHandedMultiplier = 1;
    private float _twoHandedMultiplier = 1;
    private float _shieldMultiplier = 1;
    private float _damageMultiplier = 1;
    private float _baseAttackSpeed;
    private float _resBio;
    private float _resOccult;
    private float _resFire;
    private float _resPhysical;
    private float _armor;
	private float _toHit;
    private float _maxResists;
    private float _maxArmor;
    private float _maxToHit;
    private float _defenseMultiplier;
	/// <summary>
	/// Left at 0 until Init or InitNewCharacter sets it to 1; at 0, RealMaxHealth evaluates to 0.
	/// </summary>
	private float _healthMultiplier;
	private float _batteryMultiplier;
    private int _extraFireDamage;
    private int _extraBioDamage;
    private int _extraOccultDamage;
    private int _extraPhysicalDamage;
    /// <summary>
    /// Exposed read-only through MaxTimewarps; nothing in this class limits AmtTimewarps by it.
    /// </summary>
    private int _maxTimewarps = 5;
    private int _extraHealthStat;
    private int _extraSpeedStat;
    private int _extraPhysicalStat;
    private int _extraOccultStat;
    private int _extraBatteryStat;
    private float _thorns;

    public PlayerStats.ValuesContainer Values {
        get{ return _values; }
        set{ _values = value; }
    }

    public void InitNewCharacter() {
        // The multipliers are set to 1 before CurrentHealth and CurrentBattery are assigned,
        // because those setters cap at RealMaxHealth and RealMaxBattery, which would be 0 while
        // the multipliers are still 0. With all stats at 0, both resources start at 100.
        _values.AmtTimewarps = 1;
        HealthStat = 0;
        PhysicalStat = 0;
        OccultStat = 0; 
        BatteryStat = 0;
        UnusedStatPoints = 0;
        _healthMultiplier = 1;
        CurrentHealth = RealMaxHealth;
        _batteryMultiplier = 1;
        CurrentBattery = RealMaxBattery;
		_values.CurrentExperience = 0;
		_values.ExperienceForNextLevel = 50;
        // Rolls the enemy order for the new character and also clears UnlockedEnemies.
        SetEnemySeed();
	}

    public void Init() {
        _healthMultiplier = 1;
        _batteryMultiplier = 1;
        // Battery is not refilled here, unlike in InitNewCharacter.
        CurrentHealth = RealMaxHealth;
    }

    /// <summary>
    /// Gets the base max, the general cap for resists, armor and to-hit
    /// </summary>
    public float BaseMax {
        get { return (_baseMax); }
    }

    public float BaseAttackSpeed {
        get { return (_baseAttackSpeed); }
        set { _baseAttackSpeed = value; }
    }
       
    public int DifficultyLevel {
        get { return (_values.DifficultyLevel); }
        set { _values.DifficultyLevel = value; }
    }

    public int[] MonsterSeeds { //array that holds all monster enemy seeds (id)
        get { return _values.MonsterSeeds; }
        set { _values.MonsterSeeds = value; }
    }

    public int[] BossSeeds {
        get { return _values.BossSeeds; }
        set { _values.BossSeeds = value; }
    }

    public float ThornsDamage { 
        get { return _thorns; }
        set { _thorns = value; }
    }

    public float ThornsChance {
        // Reads the equipped shield's armor value from the inventory each time; this class stores
        // no value for it.
        get { return PlayerData.Instance.Inventory.ShieldArmorValue(); }
    }

    public float MaxResists {
        get { return _maxResists; }
        set { _maxResists = value; }
    }

    public float MaxToHit {
        get { return _maxToHit; }
        set { _maxToHit = value; }
    }

    public float MaxArmor {
        get { return _maxArmor; }
        set { _maxArmor = value; }
    }

    public float IncreasedAttackSpeed {
        get { return _increasedAttackSpeed; }
        set { _increasedAttackSpeed = value; }
    }

    public float ToHit {
        get { return _toHit; }
        set { _toHit = value; }
    }

    public float RealToHit() {
        float realToHit = this.ToHit;
        // Two weapons halve to-hit before the cap is applied. With ToHit 1.2 and MaxToHit 0, dual
        // wielding gives 0.6, while a single weapon is capped to 0.8.
        if (PlayerData.Instance.Inventory.HasDualWeaponsEquipped()) {
            realToHit *= 0.5f;
        }

        if (realToHit > (_baseMax + MaxToHit)) {
            realToHit = _baseMax + MaxToHit;
        }
        return realToHit;
    }

    public float Armor {
        // The raw value is kept and capped only when read, so raising MaxArmor later lets a stored
        // armor above the old cap count in full.
        get { return _armor > _baseMax + MaxArmor ? _baseMax + MaxArmor : _armor; }
        set { _armor = value; }
    }

    public float LifeLeech {
        get { return _lifeLeech; }
        set { _lifeLeech = value; }
    }

    public float OneHandedMultiplier {
        get { return (_oneHandedMultiplier); }
        set { _oneHandedMultiplier = value; }
    }

    public float TwoHandedMultiplier {
        get { return (_twoHandedMultiplier); }
        set { _twoHandedMultiplier = value; }
    }

    public float ShieldMultiplier {
        get { return (_shieldMultiplier); }
        set { _shieldMultiplier = value; }
    }

    public float DamageMultiplier {
        get { return (_damageMultiplier); }
        set { _damageMultiplier = value; }
    }

    /// <summary>
    /// Deals distinct values from a pool without replacement, so no monster slot repeats. The
    /// default six MonsterSeeds slots take six of the nine indices 0–8.
    /// </summary>
    public void SetEnemySeed() {
        List<int> seeds = new List<int>();
        for (int i = 0; i <= PlayerStats.MAX_MONSTER_INDEX; i++)
        {
            seeds.Add(i);
        }
        for (int i = 0; i < MonsterSeeds.Length; i++)
        {
            int randIndex = UnityEngine.Random.Range(0, seeds.Count);
            MonsterSeeds[i] = seeds[randIndex];
            seeds.RemoveAt(randIndex);
        }
        List<int> bossSeeds = new List<int>();
        for (int i = 0; i <= PlayerStats.MAX_BOSS_INDEX; i++)
        {
            bossSeeds.Add(i);
        }
        // Only the first Length-1 boss slots are drawn this way, four of the five indices 0–4 by
        // default, because the last slot is always set to 9 just below.
        for (int i = 0; i < BossSeeds.Length-1; i++)
        {
            int randIndex = UnityEngine.Random.Range(0, bossSeeds.Count);
            BossSeeds[i] = bossSeeds[randIndex];
            bossSeeds.RemoveAt(randIndex);
        }
        BossSeeds[BossSeeds.Length - 1] = 9;
        // Resets the unlock list along with the seeds.
        _values.UnlockedEnemies = new List<int>();
        Resources.UnloadUnusedAssets();
    }

    public bool HasNewEnemy {
        get { return _values.HasNewEnemy; }
        set { _values.HasNewEnemy = value; }
    }

    public bool BossUnlocked {
        get { return _values.BossUnlocked; }
        set {
            _values.BossUnlocked = value;
        }
    }

    public int BossesKilled {
        get { return _values.BossesKilled; }
        set { 
            _values.BossesKilled = value;
            // Both kill counters notify listeners on every assignment, even when the value is
            // unchanged.
            if (ON_KILLCOUNT_CHANGED != null) ON_KILLCOUNT_CHANGED();
        }
    }

    public int MonstersKilled {
        get { return _values.MonstersKilled; }
        set { 
            _values.MonstersKilled = value;
            if (ON_KILLCOUNT_CHANGED != null) ON_KILLCOUNT_CHANGED();
        }
    }

    public int HighestDungeonLevel {
        get { return _values.HighestDungeonLevel; }
        set { _values.HighestDungeonLevel = value; }
    }

    public float HealthRegeneration {
        get { return (_healthRegeneration); }
		set { _healthRegeneration = value; }
    }

    public int BatteryRegeneration {
		get { return (_batteryRegeneration); }
	}

	public void DrinkHealthPotion() {
		// RealMaxHealth is an int, so half is rounded down: at max 105 the potion heals 52, then
		// the total is capped at the maximum.
		CurrentHealth += RealMaxHealth / 2;

		if (CurrentHealth > RealMaxHealth) {
			CurrentHealth = RealMaxHealth;
		}
	}

	public void DrinkBatteryPotion() {
		CurrentBattery += RealMaxBattery / 2;

		if (CurrentBattery > RealMaxBattery) {
			CurrentBattery = RealMaxBattery;
		}
	}

	public void AddResourceRegeneration() {
		
		// Health regenerates by a float amount and battery by the fixed 2 from
		// _batteryRegeneration; both are capped at their real maximums.
		CurrentHealth += _healthRegeneration;
		if (CurrentHealth > RealMaxHealth) {
			CurrentHealth = RealMaxHealth;
		}

        CurrentBattery += _batteryRegeneration;
        if (CurrentBattery > RealMaxBattery)
        {
            CurrentBattery = RealMaxBattery;
        }
    }

    public void SetHealthToMax() {
        CurrentHealth = RealMaxHealth;
    }

    public void SetBatteryToMax() {
        CurrentBattery = RealMaxBattery;
    }
		
	public void OnLevelWasLoaded() 
	{	
		// Called once per dungeon level load. The first load only moves the counter to 1; each
		// later load grants (BossesKilled + 1) * 10 experience, for example 30 after two bosses.
		_dungeonLevel++;

		if (_dungeonLevel > 1) 
		{
			AssignExperience( (( (this.BossesKilled + 1) * 10))); // base is 10 but increments by 1 more each kill + 1 so you don't get 0 xp on level 1
		}

		if (_dungeonLevel > this.HighestDungeonLevel) 
		{
			this.HighestDungeonLevel = _dungeonLevel;
		}

		if (ON_DUNGEON_LEVEL_CHANGED != null) 
		{
			ON_DUNGEON_LEVEL_CHANGED (_dungeonLevel);
		}
	}

    public List<int> UnlockedEnemies { 
        get { return _values.UnlockedEnemies; }
    }

    public void UnlockEnemy(int type) {
      
        // Duplicate types are ignored, so HasNewEnemy and ON_ENEMY_UNLOCKED fire only the first
        // time a type is added.
        if (!_values.UnlockedEnemies.Contains(type))
        {
            _values.UnlockedEnemies.Add(type);
            HasNewEnemy = true;
            if (ON_ENEMY_UNLOCKED != null)
                ON_ENEMY_UNLOCKED();
        }
    }

    public float DefenseMultiplier {
        get { return (_defenseMultiplier); }
        set { _defenseMultiplier = value; }
    }

    public float HealthMultiplier {
        get { return (_healthMultiplier); }
        set {
            // Changing the multiplier changes RealMaxHealth, so listeners are told; current health
            // is not rescaled here.
            _healthMultiplier = value;

            if (ON_HEALTH_CHANGED != null) {
                ON_HEALTH_CHANGED(CurrentHealth, RealMaxHealth);
            }
        }
    }

    public float BatteryMultiplier {
        get { return (_batteryMultiplier); }
		set {
            _batteryMultiplier = value;
         
	        if (ON_BATTERY_CHANGED != null) {
		        ON_BATTERY_CHANGED(CurrentBattery, RealMaxBattery);
	        }
		}
	}
		

    /// <summary>
    /// At most one level is gained per call, and experience above the threshold is not kept.
    /// Example: with 0 of 50, gaining 60 gives a new threshold of 75, adds 60 to TotalExperience,
    /// sets current to 0 and levels up, and the event reports (60, 0, 75).
    /// </summary>
    public void AssignExperience(int xp) 
	{
        _values.CurrentExperience += xp;

		// you got enough xp to lvl up!
        if (_values.CurrentExperience >= _values.ExperienceForNextLevel) 
		{ 
			// make the xp needed for the next lvl up 1.5x larger
            _values.ExperienceForNextLevel = (int)(_values.ExperienceForNextLevel * 1.5f);

			// add the total xp this character has gotten overall
            _values.TotalExperience += _values.CurrentExperience;

			// xp is now 0 since you leveled up
            _values.CurrentExperience = 0;

			LevelUp();
        }

        if (ON_EXPERIENCE_GAINED != null) {
			ON_EXPERIENCE_GAINED(xp, _values.CurrentExperience, _values.ExperienceForNextLevel);
        }
    }

	// levels you up!
	private void LevelUp() 
	{
		_values.CurrentLevel++;
		

		// health stat earns you 5 hp
		HealthStat += 2;

		UnusedStatPoints += _values.StatsPerLevel;
		
        // The skills system is notified before the analytics event and ON_LEVELLED_UP run.
        PlayerData.Instance.Skills.OnLevelUp();


		// send the event
        Analytics.CustomEvent("Player level up", new Dictionary<string, object>
        {
            { "new level", _values.CurrentLevel }
        });

        if (ON_LEVELLED_UP != null) {
			ON_LEVELLED_UP( _values.CurrentLevel );
		}
	}
	
    public void OnEnemyTookDamage(float damage) {
		// Heals by LifeLeech times the damage dealt, for example 0.1 * 40 = 4; the CurrentHealth
		// setter caps the result at the maximum.
		CurrentHealth += LifeLeech * damage;
	}
    
	/* INSTRUCTIONS:
    * 
    * Takes in an array of damage.
    * Depending on what resist type the current damage entry is,
    * apply the particular resist of that damage entry to the 
    * current damage value in that entry.
    * 
    * (e.g. Physical damage in array, apply physical resist.)
	*/
	public void TakeDamage(Damage[] damage) 
	{
		// Needs an object tagged "Player Collider" in the scene to place the floating text.
		Vector3 playerPos = GameObject.FindGameObjectWithTag("Player Collider").transform.position;
		String msgArmr = String.Empty;

		//Apply armor resist.
		if (UnityEngine.Random.value < this.Armor) {
            if (ON_ARMOR_BLOCK != null)
                ON_ARMOR_BLOCK();
			msgArmr = "Armor block";
			UIWorldCanvas.Instance.ShowFloatingText(msgArmr, playerPos + Vector3.up);
		} else { //Not blocked by Armor? Take damage.
            float resValue = 0f; float topDmg = 0f;

            Damage.DamageType mostDamageType = Damage.DamageType.PHYSICAL;

			for (int i = 0; i < damage.Length; i++)
            {
                switch (damage[i].Type)
                {
                    case Damage.DamageType.PHYSICAL:
                        resValue = ResistancePhysical;
                        break;
                    case Damage.DamageType.BIO:
                        resValue = ResistanceBio;
                        break;
                    case Damage.DamageType.FIRE:
                        resValue = ResistanceFire;
                        break;
                    case Damage.DamageType.OCCULT:
                        resValue = ResistanceOccult;
                        break;
                    default:
                        resValue = 0.0f;
                        break;
                }

                // Each entry is reduced by the resistance for its type; unknown types use 0.
                float resistedDamage = Global.CalculateResistDamage(damage[i].Value, resValue);

                // A strict comparison keeps the earliest entry on ties, and PHYSICAL is reported
                // when no entry is above 0.
                if (resistedDamage > topDmg)
                {
                    topDmg = resistedDamage;
                    mostDamageType = damage[i].Type;
                }

				// The CurrentHealth setter caps only the upper bound, so health can fall below
				// zero here.
				CurrentHealth -= resistedDamage;
			}

			if (ON_HIGH_DAMAGE != null) ON_HIGH_DAMAGE(mostDamageType);
		}
	}
   
	public int GetXpPercent() {
		// Prevents division by zero. Otherwise 30 of 75 gives 40.
		if (_values.ExperienceForNextLevel == 0) {
			return (0);
		}
        return ( (int)( ((float)_values.CurrentExperience / (float)_values.ExperienceForNextLevel)
            * 100));
	}

    public int MaxTimewarps {
        get { return (_maxTimewarps); }
    }

	public int WarpTime {
		get { return (_values.WarpTime); }
		set {
			_values.WarpTime = value;

			// Negative values are clamped to 0, then listeners are told and a save is requested,
			// in that order.
			if (_values.WarpTime < 0) {
				_values.WarpTime = 0;
			}

            if (ON_WARPTIME_CHANGED != null) {
                ON_WARPTIME_CHANGED(_values.WarpTime);
            }

            if (ON_DO_SAVE != null) {
                ON_DO_SAVE();
            }
        }
	}

    public int AmtTimewarps {
        get { return (_values.AmtTimewarps); }
        set {
            _values.AmtTimewarps = value;
            if (ON_WARPTIME_CHANGED != null)
            {
                // Passes WarpTime, not the new timewarp count, to the listeners.
                ON_WARPTIME_CHANGED(_values.WarpTime);
            }
        }
    }

    public void BuyTimewarps() {
        _values.AmtTimewarps += 1;

        if(ON_WARPTIME_CHANGED != null) {
            ON_WARPTIME_CHANGED(_values.WarpTime);
        }
    }

    public bool IsTimewarping {
        get { return (_values.IsTimewarping); }
        set { _values.IsTimewarping = value; }
    }

    public float WarptimeInUse {
        get { return (_values.WarptimeInUse); }
        set {
            _values.WarptimeInUse = value;
            if (ON_WARPTIME_CHANGED != null) {
                // The float value is truncated to int for the event, for example 2.9 is sent as 2.
                ON_WARPTIME_CHANGED((int)_values.WarptimeInUse);
            }
        }
    }

    public float CurrentHealth {
        get { return (_currentHealth); }
        set {
            _currentHealth = value;
            // Capped at RealMaxHealth but not at 0.
            if (_currentHealth > RealMaxHealth) {
                _currentHealth = RealMaxHealth;
            }

            if (ON_HEALTH_CHANGED != null) {
                ON_HEALTH_CHANGED(CurrentHealth, RealMaxHealth);
            }
        }
    }

    public int CurrentBattery {
        get { return (_currentBattery); }
        set { 
			_currentBattery = value;
            // Clamped to the range 0 to RealMaxBattery before listeners are told.
            if (_currentBattery > RealMaxBattery) {
                _currentBattery = RealMaxBattery;
            }

            if (_currentBattery < 0) {
                _currentBattery = 0;
            }

            if (ON_BATTERY_CHANGED != null) {
                ON_BATTERY_CHANGED(CurrentBattery, RealMaxBattery);
            }
        }
    }

    public int HealthStat {
        get { return (_values.HealthStat); }
        set {
            _values.HealthStat = value;

			// Changing HealthStat changes RealMaxHealth, so the health listeners are told as well
			// as the stat point listeners.
			if (ON_HEALTH_CHANGED != null) {
				ON_HEALTH_CHANGED(CurrentHealth, RealMaxHealth);
			}
			
			if (ON_STATPOINTS_CHANGED != null) {
				ON_STATPOINTS_CHANGED(UnusedStatPoints);
			}
		}
	}

    public int OccultStat {
        get { return (_values.OccultStat); }
        set {
            _values.OccultStat = value;

            if (ON_STATPOINTS_CHANGED != null) {
                ON_STATPOINTS_CHANGED(UnusedStatPoints);
            }
        }
    }

    public int PhysicalStat {
        get { return (_values.PhysicalStat); }
        set {
            _values.PhysicalStat = value;

            if (ON_STATPOINTS_CHANGED != null) {
                ON_STATPOINTS_CHANGED(UnusedStatPoints);
            }
        }
    }

    public int BatteryStat {
        get { return (_values.BatteryStat); }
        set {
            _values.BatteryStat = value;

            if (ON_STATPOINTS_CHANGED != null) {
                ON_STATPOINTS_CHANGED(UnusedStatPoints);
            }
        }
    }

    public float ResistanceFire {
        // Each resistance is capped on read at 0.8 plus MaxResists; with MaxResists 0.1, a stored
        // 0.95 reads as 0.9.
        get { return (_resFire > _baseMax + MaxResists ? _baseMax + MaxResists : _resFire); }
        set { _resFire = value; }
    }

    public float ResistanceBio {
        get { return (_resBio > _baseMax + MaxResists ? _baseMax + MaxResists : _resBio); }
        set { _resBio = value; }
    }

    public float ResistanceOccult {
        get { return (_resOccult > _baseMax + MaxResists ? _baseMax + MaxResists : _resOccult); }
        set { _resOccult = value; }
    }

	public float ResistancePhysical {
        get { return (_resPhysical > _baseMax + MaxResists ? _baseMax + MaxResists : _resPhysical); }
        set { _resPhysical = value; }
        
    }
    
    public int ExtraPhysicalDamage {
        get { return (_extraPhysicalDamage); }
        set { _extraPhysicalDamage = value; }
    }

    public int ExtraOccultDamage {
        get { return (_extraOccultDamage); }
        set { _extraOccultDamage = value; }
    }

	public int ExtraFireDamage {
        get { return (_extraFireDamage); }
        set { _extraFireDamage = value; }
    }

	public int ExtraBioDamage {
        get { return (_extraBioDamage); }
        set { _extraBioDamage = value; }
    }

	public int ExtraHealthStat {
		get { return (_extraHealthStat); }
		set { 
			_extraHealthStat = value;

			if (ON_HEALTH_CHANGED != null) {
				ON_HEALTH_CHANGED(CurrentHealth, RealMaxHealth);
			}
		}
	}

	public int ExtraSpeedStat {
		get { return (_extraSpeedStat); }
		set { _extraSpeedStat = value; }
	}

	public int ExtraOccultStat {
		get { return (_extraOccultStat); }
		set { _extraOccultStat = value; }
	}

	public int ExtraPhysicalStat {
		get { return (_extraPhysicalStat); }
		set { _extraPhysicalStat = value; }
	}

		public int ExtraBatteryStat {
		get { return (_extraBatteryStat); }
		set { _extraBatteryStat = value; }
	}

    public int UnusedStatPoints {
        get { return (_values.UnusedStatPoints); }
        set {
            _values.UnusedStatPoints = value;
			if (ON_STATPOINTS_CHANGED != null) {
			   ON_STATPOINTS_CHANGED(_values.UnusedStatPoints);
			}

        }
    }

    public int DungeonLevel {
        get { return (_dungeonLevel); }
        set { _dungeonLevel = value; }
    }

	public int BossInterval {
		get { return (_bossInterval); }
	}

	// Exp and Level section
	public int CurrentLevel {
		get { return (_values.CurrentLevel); }
	}

	public int CurrentExperience {
		get { return (_values.CurrentExperience); }
	}

	public int ExperienceForNextLevel {
		get { return (_values.ExperienceForNextLevel); }
	}
		
	public int RealMaxHealth {
        // (HealthStat * 5 + ExtraHealthStat + 100) * HealthMultiplier, truncated to int:
        // HealthStat 2, extra 3 and multiplier 1.5 give (10 + 3 + 100) * 1.5 = 169.5, which
        // becomes 169.
        get { return ( (int)( ( ( (HealthStat * 5) + ExtraHealthStat + 100)) * HealthMultiplier) ); }
    }

    public int RealMaxBattery {
        get { return ( (int)( ((BatteryStat * 5) + ExtraBatteryStat + 100) * BatteryMultiplier) ); }
    }
		
	public float RealMoveSpeed {
		get { return ( 2.6f ); }
	}

	public float RealAttackWaitTime {
		get {
            // Dual wielding halves the base before the bonus is added, and the total is subtracted
            // from 3 with a floor of 0. Base 1.0 with dual weapons and bonus 0.2 gives 3 - 0.7 =
            // 2.3.
            float attackWaitTime = BaseAttackSpeed;
            if (PlayerData.Instance.Inventory.HasDualWeaponsEquipped()) {
                attackWaitTime /= 2f;
            }

            attackWaitTime += IncreasedAttackSpeed;
            attackWaitTime = 3f - attackWaitTime;
            if (attackWaitTime < 0) {
                attackWaitTime = 0;
            }
            return attackWaitTime;
        }
    }

    public Damage[] RealDamage() {
        List<Damage> realDamage = new List<Damage>();

        // Only types with positive bonus damage are included, each passed through
        // ApplyDamageMultipliers.
        if (ExtraFireDamage > 0)
            realDamage.Add(RealDamageFire());
        if (ExtraOccultDamage > 0)
            realDamage.Add(RealDamageOccult());
        if (ExtraBioDamage > 0)
            realDamage.Add(RealDamageBio());
        if (ExtraPhysicalDamage > 0)
            realDamage.Add(RealDamagePhysical());

        //default value for damage
        float total = 0.0f;
        foreach (Damage dmg in realDamage) {
            total += dmg.Value;
        }

        // When nothing qualifies or the total is under 0.1, a single 1.0 physical entry is added,
        // so the returned array is never empty.
        if (total < 0.1f)
            realDamage.Add(new Damage(Damage.DamageType.PHYSICAL, 1.0f));
        return realDamage.ToArray();
    }

    //called by RealDamage methods, needs every single damage thing to call it
    private float ApplyDamageMultipliers(float dmg) {
        // Example: 10 * DamageMultiplier 1 * two-handed multiplier 1.5 = 15, and with dual weapons
        // the result is then multiplied by 0.75 again.
        dmg *= DamageMultiplier;

        // Weapon check
        if (PlayerData.Instance.Inventory.HasTwohanderEquipped()) {
            dmg *= _twoHandedMultiplier;
        } else {
            dmg *= _oneHandedMultiplier;
        }
        // Weapon check end

        if (PlayerData.Instance.Inventory.HasDualWeaponsEquipped()) {
            dmg *= 0.75f;
        }
        return dmg;
    }

    //methods to return actual Damage values and instantiate
    public Damage RealDamagePhysical() {
        return (new Damage(Damage.DamageType.PHYSICAL, 
        ApplyDamageMultipliers(ExtraPhysicalDamage)
        ));
    }

    public Damage RealDamageOccult() {
        return (new Damage(Damage.DamageType.OCCULT,
        ApplyDamageMultipliers(ExtraOccultDamage)
        ));
    }

    public Damage RealDamageFire() {
        return (new Damage(Damage.DamageType.FIRE,
        ApplyDamageMultipliers(ExtraFireDamage)
        ));
    }

    public Damage RealDamageBio() {
        return (new Damage(Damage.DamageType.BIO, 
        ApplyDamageMultipliers(ExtraBioDamage)
        ));
    }

	/// <summary>
	/// Holds the saved progress as one serializable object; UnlockedEnemies and the seed arrays get
	/// non-null defaults of sizes 6 and 5, which SetEnemySeed fills.
	/// </summary>
	[Serializable]
	public class ValuesContainer {
		public int CurrentExperience;
		public int CurrentLevel;
		public int ExperienceForNextLevel;
		public int TotalExperience;
		public int HighestDungeonLevel;
        public bool BossUnlocked;
		public int UnusedStatPoints;
		public int HealthStat;
		public int BatteryStat;
		public int PhysicalStat;
		public int OccultStat;
		public int WarpTime;
        public int AmtTimewarps;
        public float WarptimeInUse;
        public bool IsTimewarping;
        public int MonstersKilled;
        public int BossesKilled;
        public List<int> UnlockedEnemies = new List<int>();
        public bool HasNewEnemy;
        public int StatsPerLevel = 1;
        public int DifficultyLevel;

        public int[] MonsterSeeds = new int[6];
        public int[] BossSeeds = new int[5];
    }
}
