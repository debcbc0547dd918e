/*
 * A unique cleaver built on the warlord's cleaver setup. It renames the item and adds health and
 * regeneration properties, each initialized with the item's grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EttinsMeatCleaver: WarlordsCleaver 
{
	public EttinsMeatCleaver()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Ettin's cleaver";
		ItemProperty prop = new IncreasedHealth();
		prop.Init(grade);
		this._properties.Add(prop);
		

		ItemProperty prop2 = new IncreasedRegeneration();
		prop2.Init(grade);
		this._properties.Add(prop2);
	}
}
