/*
 * A life-leech bonus stored as a fraction in _leechValue rather than in Value. Init rolls up to a
 * level-dependent cap and keeps only improvements. The effect adds or removes the fraction on the
 * player's LifeLeech stat.
 */
using UnityEngine;
using System;

[System.Serializable]
public class IncreasedLifeLeech : ItemProperty
{
	private float _leechValue= 0.01f;
	public IncreasedLifeLeech()
	{
		
	}
	
	public override void Init(int iLevel)
	{
		float max = 0.1f;
		// The caps are 0.1 at level 1 or less, 0.15 at 2, 0.2 at 3, 0.25 at 4–5 and 0.3 above
		// that.
		if(iLevel <= 1)
		{
			max = 0.1f;
		}
		else if(iLevel <= 2)
		{
			max = 0.15f;
		}
		else if(iLevel <= 3) 
		{
			max = 0.2f;
		}
		else if(iLevel <= 5)
		{
			max = 0.25f;
		}
		else
		{
			max = 0.3f;
		}
		
		float value = UnityEngine.Random.Range(0.01f, max);
		
		// The value only rises, and it starts at 0.01, so a lower roll leaves it unchanged.
		if(value > this._leechValue)
		{
			this._leechValue = value;
		}
		
		
		// The fraction is shown as a rounded percent, so 0.237 displays as 24%.
		this._description = "Drain life: +" + Mathf.RoundToInt(this._leechValue * 100).ToString() + "%";
		this._prefixes = new string[] {"na","na","na","na","na"};
		base.Init(iLevel);
	}
	
	protected override void EnableEffect ()
	{
		PlayerData.Instance.Stats.LifeLeech += this._leechValue;
	}
	
	protected override void DisableEffect ()
	{
		PlayerData.Instance.Stats.LifeLeech -= this._leechValue;
	}

}
