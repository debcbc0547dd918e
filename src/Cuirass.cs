/*
 * Cuirass: base defense 21 is stored before the armor Init reads it, then art, name and a 0.3
 * speed penalty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Cuirass : BaseArmor
{
	public Cuirass()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 21;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/cuirass";
		this._resourceIcon = "Armors/cuirass";
		this._itemType = ItemType.ARMOR;
		this._name = "Cuirass";
		this._speedPenalty = 0.3f;
	}
}
