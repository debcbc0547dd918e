/*
 * A unique waraxe named "Living hatchet". It adds regeneration, health and bio damage, and the
 * one-hander Upgrade re-rolls all three when the grade rises.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LivingHatchet: Waraxe 
{
	public LivingHatchet()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Living hatchet";
		ItemProperty prop = new IncreasedRegeneration();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new IncreasedHealth();
		prop2.Init(grade);
		this._properties.Add(prop2);

		ItemProperty prop3 = new BioDamage();
		prop3.Init(grade);
		this._properties.Add(prop3);

	}
}
