/*
 * A unique blade adding occult damage, fire damage and a second hit-chance property. The
 * one-hander Upgrade skips every ToHit, so this extra one keeps its first roll.
 */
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
		ItemProperty occultDamage = new OccultDamage();
		occultDamage.Init(grade);
		_properties.Add(occultDamage);
		ItemProperty fireDamage = new FireDamage();
		fireDamage.Init(grade);
		_properties.Add(fireDamage);
		ItemProperty hit = new ToHit();
		hit.Init(grade);
		_properties.Add(hit);
	}
}
