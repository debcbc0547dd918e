/*
 * Unique plate. After the plate setup it renames the item and adds physical damage and attack
 * speed properties, each rolled at the item's grade.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CarnagePlate: Plate 
{
	public CarnagePlate()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Carnage plate";
		ItemProperty prop = new PhysicalDamage();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new IncreasedAttackSpeed();
		prop2.Init(grade);
		this._properties.Add(prop2);
	}
}
