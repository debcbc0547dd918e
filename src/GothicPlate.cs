/*
 * Gothic plate: base defense 22 is set before the armor Init reads it, then art, name and a 0.4
 * speed penalty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GothicPlate : BaseArmor
{
	public GothicPlate()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 22;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/gothicplate";
		this._resourceIcon = "Armors/gothicplate";
		this._itemType = ItemType.ARMOR;
		this._name = "Gothic plate";
		this._speedPenalty = 0.4f;
	}
}
