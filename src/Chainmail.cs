/*
 * Chainmail: base defense 19 is set before the shared armor Init uses it. Art, name and a 0.1
 * speed penalty are set afterwards.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Chainmail: BaseArmor 
{
	public Chainmail()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 19;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/chainmail";
		this._resourceIcon = "Armors/chainmail";
		this._itemType = ItemType.ARMOR;
		this._name = "Chainmail";
		this._speedPenalty = 0.1f;
	}
}
