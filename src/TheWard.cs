/*
 * A unique dark plate named "Warding cage". It adds an all-round resist and regeneration rolled at
 * the grade, and armor upgrades later re-roll them with the defense.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TheWard: HellforgedPlate 
{
	public TheWard()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Warding cage";
		ItemProperty prop = new ResistAll();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new IncreasedRegeneration();
		prop2.Init(grade);
		this._properties.Add(prop2);
	}
}
