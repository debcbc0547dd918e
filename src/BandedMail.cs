/*
 * Sets up banded mail: base defense 17 is stored before the shared armor Init, then the default
 * art, name and speed penalty are replaced.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BandedMail: BaseArmor 
{
	public BandedMail()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 17;
		base.Init (iLevel, grade);
		this._resourceModel = "Armors/bandedmail";
		this._resourceIcon = "Armors/bandedmail";
		this._itemType = ItemType.ARMOR;
		this._name = "Banded mail";
		this._speedPenalty = 0f;
	}
}
