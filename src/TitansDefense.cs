/*
 * A unique tower shield displayed as "Vigorous ægis". After the tower shield setup it adds health
 * and regeneration properties, both initialized with the item's grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TitansDefense: TowerShield 
{
	public TitansDefense()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Vigorous ægis";
		ItemProperty prop = new IncreasedHealth();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new IncreasedRegeneration();
		prop2.Init(grade);
		this._properties.Add(prop2);
	}
}
