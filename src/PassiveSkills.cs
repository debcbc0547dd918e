/*
 * Defines the passive skills, each a nested subclass of Skill that sets its display text and icon
 * in Init and adds a bonus to one or more fields of PlayerData.Instance.Stats. Each bonus is a
 * pure function of level, mostly a fixed step per level, and the CurrentLevel setter keeps the
 * stat in step with it. The setter removes the old level's bonus from the shared stat, stores the
 * new level, then adds the new bonus. SpecForLevel builds the short text for the bonus, using
 * either integer truncation or rounding.
 */
using UnityEngine;

public class PassiveSkills{
	//this skill shows you can have specific skills that dont' have standard use of skills
	//could potentially be a level up of skill that also gives passive skill, or certain passives could also resurface into levels
	//that do something new as a result.
	public class IncreasedMaxArmor : Skill{


		public override void Init(){
			base.Init ();
			_skillName = "Increased max armor";
			_isPassive = true;
			// BaseMax is read once, here, and cast to int after scaling, so a BaseMax of 0.75
			// gives "75%"; the text is not rebuilt if BaseMax changes later.
			_skillDescription = "Maximum allowed armor defense is " + ((int)(PlayerData.Instance.Stats.BaseMax * 100)).ToString() + "%. This skill increases it.";
			_iconResource = "max_armor";
		}
		public override string SpecForLevel(int level){
			// Mathf.RoundToInt is used here instead of an int cast, so a product such as 4.9999
			// still shows as 5.
			return "+" + Mathf.RoundToInt(Increase(_currentLevel) * 100).ToString() + "% max armor";
		}
		private float Increase(int level){
			// Levels past 100 are held at a bonus of 1 (100%), while lower levels give 0.01 per
			// level, so level 5 adds 0.05.
			if(level * 0.01f > 0.99f){
				return 1;		
			}
			return level * 0.01f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				// The old level's bonus must come off before _currentLevel changes, or it can
				// never be recomputed and removed. Going from level 3 to 5 subtracts 0.03 and adds
				// 0.05, a net +0.02. Setting the same level twice leaves the stat unchanged, but
				// writing _currentLevel directly would leave the stat out of step.
				PlayerData.Instance.Stats.MaxArmor -= Increase(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.MaxArmor += Increase(_currentLevel);
			}
		}
		 
	}

	public class IncreasedMaxToHit : Skill{

		public override void Init(){
			base.Init ();
			_skillName = "Increased max hit chance";
			_isPassive = true;
			_skillDescription = "Maximum allowed hit chance is " + ((int)(PlayerData.Instance.Stats.BaseMax * 100)).ToString() + "%. This skill increases it.";
			_iconResource = "max_tohit";
		}
		public override string SpecForLevel(int level){
			// The int cast truncates, so the shown percent is the whole part of the bonus times
			// 100.
			return "+" + ((int)(Increase(_currentLevel) * 100)).ToString() + "% max hit chance";
		}
		private float Increase(int level){
			// The step of 0.0101 rather than 0.01 keeps truncation from dropping a point: level 5
			// gives 0.0505, shown as 5%.
			return level * 0.0101f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				// This uses the same remove-then-add order as the other setters, applied to
				// MaxToHit.
				PlayerData.Instance.Stats.MaxToHit -= Increase(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.MaxToHit += Increase(_currentLevel);
			}
		}
		
	}
	// ------------
	public class IncreasedMaxResists : Skill{
		
		public override void Init(){
			base.Init ();
			_skillName = "Increased max resists";
			_isPassive = true;
			_skillDescription = "Maximum allowed resistance is " + ((int)(PlayerData.Instance.Stats.BaseMax * 100)).ToString() + "%. This skill increases it.";
			_iconResource = "max_resist";
		}
		public override string SpecForLevel(int level){
			return "+" + Mathf.RoundToInt(MaxResists(_currentLevel) * 100).ToString() + "% max resists";
		}
		/// <summary>
		/// This uses the same cap as the max armor skill: 0.01 per level, and never more than 1
		/// once the level passes 100.
		/// </summary>
		private float MaxResists(int level){
			if(level * 0.01f > 0.99f){
				return 1;		
			}
			return level * 0.01f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.MaxResists -= MaxResists(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.MaxResists += MaxResists(_currentLevel);
			}
		}
		
	}



	
	public class AttackSpeed : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Attack speed";
			_isPassive = true;
			_skillDescription = "The cyborc attacks with faster speed.";
			_iconResource = "powah_attackspeed";
		}
		public override string SpecForLevel(int level){
			// "F2" always prints two decimals, so level 3 shows "-0.30 attack time".
			return "-" + Speed(_currentLevel).ToString("F2") + " attack time";
		}
		private float Speed(int level){
			// Each level adds 0.1 to IncreasedAttackSpeed through the setter below.
			return level * 0.1f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.IncreasedAttackSpeed -= Speed(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.IncreasedAttackSpeed += Speed(_currentLevel);
			}
		}
		
	}
	//------------
	public class OneHandedWeapons : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "One handed weapons spec.";
			_isPassive = true;
			_skillDescription = "Increases damage when using one-handed weapons.";
			_iconResource = "powah_onehanded";
		}
		public override string SpecForLevel(int level){
			return "+" + ((int)(Damage(_currentLevel) * 100)).ToString() + "% one handed damage";
		}
		private float Damage(int level){
			// Level 3 gives 0.1503, and truncating 15.03 shows 15%.
			return 0.0501f * level;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.OneHandedMultiplier -= Damage(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.OneHandedMultiplier += Damage(_currentLevel);
			}
		}
		
	}
	//------------
	public class TwoHandedWeapons : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Two handed weapons spec.";
			_isPassive = true;
			_skillDescription = "Increases damage when using two-handed weapons.";
			_iconResource = "powah_twohanded";
		}
		public override string SpecForLevel(int level){
			return "+" + ((int)(Damage(_currentLevel) * 100)).ToString() + "% two handed damage";
		}
		private float Damage(int level){
			// Each level adds about 0.1 to TwoHandedMultiplier; level 2 gives 0.202, shown as 20%.
			return 0.101f * level;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.TwoHandedMultiplier -= Damage(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.TwoHandedMultiplier += Damage(_currentLevel);
			}
		}
		
	}

	//------------
	public class IncreasedDamage : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Increased damage";
			_isPassive = true;
			_skillDescription = "Increases all damage done.";
			_iconResource = "increased_damage";
		}
		public override string SpecForLevel(int level){
			// With 0.025 per level, odd levels lose their half percent to truncation: level 3
			// gives 0.075, shown as 7%.
			return "+" + (int)(DamagePercent(_currentLevel) * 100) + "% damage";
		}
		private float DamagePercent(int level){
			return level*0.025f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.DamageMultiplier -= DamagePercent(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.DamageMultiplier += DamagePercent(_currentLevel);
			}
		}
		
	}
	//------------
	public class IncreasedHitChance : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Increased hit chance";
			_isPassive = true;
			_skillDescription = "Better chance of hitting things.";
			_iconResource = "increased_hitchance";
		}
		public override string SpecForLevel(int level){
			return "+" + (int)(HitChance(_currentLevel) * 100) + "% increased hit chance";
		}
		private float HitChance(int level){
			return level*0.0101f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				// ToHit changes by the difference between the old and new levels' HitChance
				// values.
				PlayerData.Instance.Stats.ToHit -= HitChance(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.ToHit += HitChance(_currentLevel);
			}
		}
		
	}
	//------------
	public class IncreasedArmor : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Increased armor";
			_isPassive = true;
			_skillDescription = "Improves the cyborc's armor defense.";
			_iconResource = "increased_armor";
		}
		public override string SpecForLevel(int level){
			return "+" + (int)(ResistancePercent(_currentLevel) * 100) + "% armor";
		}
		private float ResistancePercent(int level){
			// Level 10 adds 0.101 to Armor, shown as 10%.
			return level*0.0101f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.Armor -= ResistancePercent(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.Armor += ResistancePercent(_currentLevel);
			}
		}
		
	}
	
	//------------
	public class ResistAll : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "resistance";
			_isPassive = true;
			_skillDescription = "Improves the cyborc's resistance to everything!";
			_iconResource = "increased_resistall";
		}
		public override string SpecForLevel(int level){
			return "+" + (int)(ResistancePercent(_currentLevel) * 100) + "% resist all";
		}
		private float ResistancePercent(int level){
			return level*0.0101f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				// The same amount is removed from all four resistance stats before the level
				// changes, then added back for the new level, so the four move together.
				PlayerData.Instance.Stats.ResistancePhysical -= ResistancePercent(_currentLevel);
				PlayerData.Instance.Stats.ResistanceOccult -= ResistancePercent(_currentLevel);
				PlayerData.Instance.Stats.ResistanceFire -= ResistancePercent(_currentLevel);
				PlayerData.Instance.Stats.ResistanceBio -= ResistancePercent(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.ResistancePhysical += ResistancePercent(_currentLevel);
				PlayerData.Instance.Stats.ResistanceOccult += ResistancePercent(_currentLevel);
				PlayerData.Instance.Stats.ResistanceFire += ResistancePercent(_currentLevel);
				PlayerData.Instance.Stats.ResistanceBio += ResistancePercent(_currentLevel);

			}
		}		
	}

	//------------
	public class LifeLeech : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Life drain";
			_isPassive = true;
			_skillDescription = "A percentage of damage dealt is converted to life.";
			_iconResource = "def_lifeleech";
		}
		
		public override string SpecForLevel(int level){
			return "+" + ((int)(Amount(_currentLevel)*100)).ToString() + "% life leech";
		}
		private float Amount(int level){
			// Level 4 gives 0.1, shown as 10% life leech.
			return level * 0.025f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.LifeLeech -= Amount(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.LifeLeech += Amount(_currentLevel);
			}
		}
		
	}
	//------------
	public class Health : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Health";
			_isPassive = true;
			_skillDescription = "The cyborc has well-trained cardiovascular muscles, prolonging his lifetime.";
			_iconResource = "def_health";
		}
		
		public override string SpecForLevel(int level){
			// The base 1 is removed so only the bonus is shown: level 2 gives a multiplier of
			// 1.202, shown as 20%.
			return "+" + ((int)((ValueMultiplier(level) - 1) * 100)).ToString() + "% health";
		}
		
		public float ValueMultiplier(int level){
			return 1f + 0.101f*level;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				// The whole multiplier, including its 1, is subtracted and then added back for the
				// new level, so the 1s cancel. HealthMultiplier changes only by 0.101 for each
				// level of difference.
				PlayerData.Instance.Stats.HealthMultiplier -= ValueMultiplier(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.HealthMultiplier += ValueMultiplier(_currentLevel);
			}
		}
		
	}
	//------------
	public class Regeneration : Skill{
		
		public override void Init(){
			base.Init();
			_skillName = "Regeneration";
			_isPassive = true;
			_skillDescription = "Faster health regeneration.";
			_iconResource = "def_regeneration";
		}
		
		public override string SpecForLevel(int level){
			return "+" + Value(CurrentLevel).ToString() + " regeneration per second."; //hardcoded to min level
		}
		
		private float Value(int level){
			// Each level adds 0.1 regeneration; float ToString shows level 3 as "0.3".
			return level/10f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.HealthRegeneration -= Value(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.HealthRegeneration += Value(_currentLevel);
			}
		}
		
	}
	//------------
	public class Shields : Skill{

		public override void Init(){
			base.Init();
			_skillName = "Shield spec.";
			_isPassive = true;
			_skillDescription = "Will deflect damage back to attacker. Chance to return damage is equal to shield armor value.";
			_iconResource = "def_shields";
		}
		
		public override string SpecForLevel(int level){
			return "+" + ((int)(DamageValue(_currentLevel)*100)).ToString() + "% damage returned";
		}
		private float DamageValue(int level){
			// Each level adds 0.2 to ThornsDamage; level 2 shows "+40% damage returned".
			return level*0.2f;
		}
		public override int CurrentLevel{
			get{
				return _currentLevel;
			}
			set{
				PlayerData.Instance.Stats.ThornsDamage -= DamageValue(_currentLevel);
				_currentLevel = value;
				PlayerData.Instance.Stats.ThornsDamage += DamageValue(_currentLevel);
			}
		}
		
	}
}
