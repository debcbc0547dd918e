/*
 * Holds a weapon's base damage bonus. The first Init fixes a damage type, and every Init raises
 * the stored value and rebuilds the text. EnableEffect adds that value to the player's
 * extra-damage stat for the type, and DisableEffect subtracts it. The subtract must see the same
 * Value as the add, so the value should change only while the effect is off.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BaseDamage : ItemProperty 
{
	public Damage.DamageType DmgType;
	private bool _dmgTypeAssigned = false;
	private const float ALTERNATE_DMG_CHANCE = 0.1f;
	public BaseDamage()
	{
		
	}
	
	public override void Init(int iLevel)
	{
		// The type is rolled only on the first Init, so later upgrades keep it.
		if(!this._dmgTypeAssigned)
		{
			this._dmgTypeAssigned = true;
			// About 90% of rolls give physical. The rest choose evenly among four types, physical
			// included, so physical comes out near 92.5% overall.
			if(UnityEngine.Random.value > ALTERNATE_DMG_CHANCE)
			{
				this.DmgType = Damage.DamageType.PHYSICAL;
			}
			else
			{
				// Range with int arguments excludes the upper bound, so type is 0 to 3.
				int type = UnityEngine.Random.Range(0, 4);
				
				if(type == 0)
				{
					this.DmgType = Damage.DamageType.PHYSICAL;
				}
				else if(type == 1)
				{
					this.DmgType = Damage.DamageType.OCCULT;
				}
				else if(type == 2)
				{
					this.DmgType = Damage.DamageType.FIRE;
				}
				else if(type == 3)
				{
					this.DmgType = Damage.DamageType.BIO;
				}
			}
		}
		// The value never drops. A target at or below the current value adds one, and a higher
		// target replaces it. From 0, Init(3) gives 3, Init(3) again gives 4, and Init(6) gives 6.
		if(iLevel <= this._value)
		{
			this._value ++;
		}
		else
		{
			this._value = iLevel;
		}
		if(this.DmgType == Damage.DamageType.PHYSICAL)
		{
			this._description = "Phys dmg: +" + this._value.ToString();
		}
		else if(this.DmgType == Damage.DamageType.BIO)
		{
			this._description = "Bio dmg: +" + this._value.ToString();
		}
		else if(this.DmgType == Damage.DamageType.OCCULT)
		{
			this._description = "Occult dmg: +" + this._value.ToString();
		}
		else if(this.DmgType == Damage.DamageType.FIRE)
		{
			this._description = "Fire dmg: +" + this._value.ToString();
		}
		
		base.Init(iLevel);
	}
	
	protected override void EnableEffect ()
	{
		if(this.DmgType == Damage.DamageType.PHYSICAL)
		{
			PlayerData.Instance.Stats.ExtraPhysicalDamage += this.Value;
		}
		else if(this.DmgType == Damage.DamageType.BIO)
		{
			PlayerData.Instance.Stats.ExtraBioDamage += this.Value;
		}
		else if(this.DmgType == Damage.DamageType.OCCULT)
		{
			PlayerData.Instance.Stats.ExtraOccultDamage += this.Value;
		}
		else if(this.DmgType == Damage.DamageType.FIRE)
		{
			PlayerData.Instance.Stats.ExtraFireDamage += this.Value;
		}
	}
	
	protected override void DisableEffect ()
	{
		if(this.DmgType == Damage.DamageType.PHYSICAL)
		{
			PlayerData.Instance.Stats.ExtraPhysicalDamage -= this.Value;
		}
		else if(this.DmgType == Damage.DamageType.BIO)
		{
			PlayerData.Instance.Stats.ExtraBioDamage -= this.Value;
		}
		else if(this.DmgType == Damage.DamageType.OCCULT)
		{
			PlayerData.Instance.Stats.ExtraOccultDamage -= this.Value;
		}
		else if(this.DmgType == Damage.DamageType.FIRE)
		{
			PlayerData.Instance.Stats.ExtraFireDamage -= this.Value;
		}
	}
}
