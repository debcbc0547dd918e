/*
 * A unique bodkin named "Poisoned dagger". It adds bio damage and bio resist, both rolled at the
 * grade and re-rolled by later one-hander upgrades.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PoisonedBodkin: Bodkin 
{
	public PoisonedBodkin()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Poisoned dagger";
		ItemProperty prop = new BioDamage();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new ResistBio();
		prop2.Init(grade);
		this._properties.Add(prop2);
		
	}
}
