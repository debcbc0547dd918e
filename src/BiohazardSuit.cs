/*
 * A unique armor with base defense 11. It adds bio and all-round resist properties rolled at the
 * item's grade. Art, name and speed penalty are set last, replacing the base defaults.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BiohazardSuit : BaseArmor
{
	public BiohazardSuit()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		this._baseValue = 11;
		base.Init (iLevel, grade);
		this.IsUnique = true;
		ItemProperty prop = new ResistBio();
		prop.Init(grade);
		this._properties.Add(prop);
		ItemProperty prop2 = new ResistAll();
		prop2.Init(grade);
		this._properties.Add(prop2);
		this._resourceModel = "Armors/cultistcloak";
		this._resourceIcon = "Armors/rags";
		this._itemType = ItemType.ARMOR;
		this._name = "Biohazard suit";
		this._speedPenalty = 0f;
	}
}
