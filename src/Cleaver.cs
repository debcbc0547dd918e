/*
 * Cleaver: multiplier 5 is set before the base Init scales damage from it, then hit chance 70,
 * art, name and speed 1.8.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Cleaver : BaseOneHander {

	public Cleaver ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 5;
		base.Init(iLevel, grade);
		this._hitChance.Init(70);
		this._resourceModel = "Weapons/cleaver";
		this._resourceIcon = "Weapons/cleaver";
		this._name = "Cleaver";
		this._attackSpeed = 1.8f;
	}
}
