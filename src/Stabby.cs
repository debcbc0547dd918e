/*
 * A unique bodkin named "Stinky stabber". It adds attack speed and bio damage rolled at the grade,
 * and one-hander upgrades re-roll both later.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Stabby: Bodkin 
{
	public Stabby()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Stinky stabber";
		ItemProperty prop = new IncreasedAttackSpeed();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new BioDamage();
		prop2.Init(grade);
		this._properties.Add(prop2);

	}
}
