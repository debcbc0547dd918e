/*
 * Unique chainmail that adds physical and occult resist plus occult damage, each rolled at the
 * grade. Later armor upgrades re-roll them along with the other non-defense properties.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ChargedMail: Chainmail 
{
	public ChargedMail()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Charged mail";
		ItemProperty prop = new ResistPhysical();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new ResistOccult();
		prop2.Init(grade);
		this._properties.Add(prop2);

		ItemProperty prop3 = new OccultDamage();
		prop3.Init(grade);
		this._properties.Add(prop3);
	}
}
