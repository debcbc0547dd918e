/*
 * A unique kite shield named "Holy guard". It adds fire resist, occult resist and extra health
 * after the kite shield setup, each property rolled at the item's grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HolyKnightsGuard: KiteShield 
{
	public HolyKnightsGuard()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Holy guard";
		ItemProperty prop = new ResistFire();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new ResistOccult();
		prop2.Init(grade);
		this._properties.Add(prop2);

		ItemProperty prop3 = new IncreasedHealth();
		prop3.Init(grade);
		this._properties.Add(prop3);
	}
}
