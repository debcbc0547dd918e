/*
 * A unique machete with two separate fire damage properties. Each is rolled on its own at the
 * grade, so both bonuses add when enabled.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FlamingMachete: Machete 
{
	public FlamingMachete()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Flaming machete";
		ItemProperty prop = new FireDamage();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new FireDamage();
		prop2.Init(grade);
		this._properties.Add(prop2);
	
	}
}
