/*
 * A bio damage bonus. Init rolls between half the level and the level, keeps the larger of that
 * roll and the current value, and floors the result at 1. The effect adds or removes this value on
 * the player's extra bio damage.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BioDamage: ItemProperty 
{
	public BioDamage()
	{
		
	}
	
	public override void Init(int iLevel)
	{
		// Int Range excludes the top, so iLevel 5 rolls 2 to 5.
		int value = UnityEngine.Random.Range(iLevel / 2, iLevel + 1);
		
		if(value > this._value)
		{
			this._value = value;
		}
		if(this._value < 1)
		{
			this._value = 1;
		}
		
		this._description = "Bio damage: +" + this._value.ToString(); 		
		this._prefixes = new string[] {"Poisoned","Infested","Parasitic","Plagued","Anthrax"};
		base.Init(iLevel);
	}
	
	protected override void EnableEffect ()
	{
		PlayerData.Instance.Stats.ExtraBioDamage += this.Value;
	}
	
	protected override void DisableEffect ()
	{
		PlayerData.Instance.Stats.ExtraBioDamage -= this.Value;
	}

}
