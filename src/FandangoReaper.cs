/*
 * A unique warscythe named "Fandango". Once the warscythe setup finishes, it adds attack speed,
 * occult damage and life leech properties, each initialized with the item's grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FandangoReaper : Warscythe
{
	public FandangoReaper()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Fandango";
		ItemProperty prop = new IncreasedAttackSpeed();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new OccultDamage();
		prop2.Init(grade);
		this._properties.Add(prop2);
		
		ItemProperty prop3 = new IncreasedLifeLeech();
		prop3.Init(grade);
		this._properties.Add(prop3);
	}
}
