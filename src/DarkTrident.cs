/*
 * A unique pitchfork named "Dark fork". It builds on the pitchfork setup, then adds occult damage
 * and an all-round resist property rolled at the grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DarkTrident: Pitchfork 
{
	public DarkTrident()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Dark fork";
		ItemProperty prop = new OccultDamage();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new ResistAll();
		prop2.Init(grade);
		this._properties.Add(prop2);
	}
}
