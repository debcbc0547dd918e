/*
 * A unique leather vest named "Thing of life". It adds health, regeneration and bio resist, each
 * rolled at the grade and re-rolled by later armor upgrades.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThingOfLife: LeatherVest 
{
	public ThingOfLife()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Thing of life";
		ItemProperty prop = new IncreasedHealth();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new IncreasedRegeneration();
		prop2.Init(grade);
		this._properties.Add(prop2);

		ItemProperty prop3 = new ResistBio();
		prop3.Init(grade);
		this._properties.Add(prop3);

	}
}
