/*
 * A unique buckler shown as "Cursed buckler". After the buckler setup it adds an occult resist and
 * an occult damage property, both rolled at the item's grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CultistsBuckler: Buckler 
{
	public CultistsBuckler()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Cursed buckler";
		ItemProperty prop = new ResistOccult();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new OccultDamage();
		prop2.Init(grade);
		this._properties.Add(prop2);

	}
}
