/*
 * A unique machete named "Trejo". It adds attack speed, hit chance and life leech. These are not
 * BaseDamage or ToHit, so each grade-raising Upgrade re-rolls them.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Trejo: Machete 
{
	public Trejo()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Trejo";
		ItemProperty prop = new IncreasedAttackSpeed();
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
