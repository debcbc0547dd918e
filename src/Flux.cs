using System;
using UnityEngine;

[System.Serializable]
public class Flux : Blade
{
	public Flux()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Flux";
		ItemProperty flames = new OccultDamage();
		flames.Init(grade);
		_properties.Add(flames);
		ItemProperty ice = new FireDamage();
		ice.Init(grade);
		_properties.Add(ice);
		// This extra ToHit is of the type Upgrade skips, so later upgrades never reroll it.
		ItemProperty hit = new ToHit();
		hit.Init(grade);
		_properties.Add(hit);
	}
}
