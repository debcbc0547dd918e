/*
 * A unique cleaver named "Fresh cleaver". After the warlord's cleaver setup it adds regeneration,
 * hit chance and life leech properties, each initialized with the grade passed in.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FreshMeatCleaver: WarlordsCleaver 
{
	public FreshMeatCleaver()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Fresh cleaver";
		ItemProperty prop = new IncreasedRegeneration();
		prop.Init(grade);
		this._properties.Add(prop);
		
		
		ItemProperty prop2 = new IncreasedHitChance();
		prop2.Init(grade);
		this._properties.Add(prop2);

		ItemProperty prop3 = new IncreasedLifeLeech();
		prop3.Init(grade);
		this._properties.Add(prop3);
	}
}
