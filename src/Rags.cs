/*
 * Rags: base defense 11 is set before the shared armor Init uses it, then art, name and no speed
 * penalty.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Rags: BaseArmor 
{
	public Rags()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 11;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/rags";
		this._resourceIcon = "Armors/rags";
		this._itemType = ItemType.ARMOR;
		this._name = "Rags";
		this._speedPenalty = 0f;
	}
}
