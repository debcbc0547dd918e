/*
 * Plate: base defense 20 is set before the armor Init reads it, then art, name and a 0.2 speed
 * penalty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Plate: BaseArmor 
{
	public Plate()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 20;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/plate";
		this._resourceIcon = "Armors/plate";
		this._itemType = ItemType.ARMOR;
		this._name = "Plate";
		this._speedPenalty = 0.2f;
	}
}
