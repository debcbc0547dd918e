/*
 * A unique pitchfork named "Devil's trident". After the base pitchfork Init it adds fire damage,
 * occult damage and fire resist, each a separate property rolled at the grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DevilsPitchfork : Pitchfork
{
	public DevilsPitchfork()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Devil's trident";
		ItemProperty prop = new FireDamage();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new OccultDamage();
		prop2.Init(grade);
		this._properties.Add(prop2);

		ItemProperty prop3 = new ResistFire();
		prop3.Init(grade);
		this._properties.Add(prop3);

	}
}
