/*
 * Armor shown as "Spiked leather": base defense 15 is set before the shared Init, then art and
 * name, with no speed penalty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StuddedLeather: BaseArmor 
{
	public StuddedLeather()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 15;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/studdedleather";
		this._resourceIcon = "Armors/spikedleather";
		this._itemType = ItemType.ARMOR;
		this._name = "Spiked leather";
		this._speedPenalty = 0f;
	}
}
