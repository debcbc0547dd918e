/*
 * A physical damage bonus. Each Init may raise the value to a roll between half the level and the
 * level, never lowering it and never leaving it below 1. The effect changes extra physical damage
 * by that value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PhysicalDamage : ItemProperty 
{
	public PhysicalDamage()
	{
		
	}
	
	public override void Init(int iLevel)
	{
		// For iLevel 3 the roll is 1, 2 or 3, because the int upper bound is exclusive.
		int value = UnityEngine.Random.Range(iLevel / 2, iLevel + 1);
		
		if(value > this._value)
		{
			this._value = value;
		}
		if(this._value < 1)
		{
			this._value = 1;
		}
		
		this._description = "Phys damage: +" + this._value.ToString(); 		
		this._prefixes = new string[] {"Wounding","Hurtful","Violent","Brutal","Dismembering"};
		base.Init(iLevel);
	}
	
	protected override void EnableEffect ()
	{
		PlayerData.Instance.Stats.ExtraPhysicalDamage += this.Value;
	}
	
	protected override void DisableEffect ()
	{
		PlayerData.Instance.Stats.ExtraPhysicalDamage -= this.Value;
	}
}
