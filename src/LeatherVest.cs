/*
 * Leather vest: base defense 13 is stored before the armor Init uses it, then art, name and no
 * speed penalty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class LeatherVest: BaseArmor 
{
	public LeatherVest()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 13;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/leathervest";
		this._resourceIcon = "Armors/leathervest";
		this._itemType = ItemType.ARMOR;
		this._name = "Leather vest";
		this._speedPenalty = 0f;
	}
}
