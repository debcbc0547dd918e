/*
 * Heavy armor named "Dark plate": base defense 24 is set before the shared Init, then art, name
 * and a 0.6 speed penalty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HellforgedPlate : BaseArmor
{
	public HellforgedPlate()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 24;
		base.Init (iLevel, grade);
		this._resourceIcon = "Armors/hellforgedplate";
		this._resourceModel = "Armors/hellforgedplate";
		this._itemType = ItemType.ARMOR;
		this._name = "Dark plate";
		this._speedPenalty = 0.6f;
	}
}
