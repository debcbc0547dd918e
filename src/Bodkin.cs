/*
 * Bodkin: multiplier 3 is set before the base Init reads it, then hit chance 80, art, name and
 * attack speed 2.2.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Bodkin : BaseOneHander {
	
	public Bodkin ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 3;
		base.Init(iLevel, grade);
		this._hitChance.Init(80);
		this._resourceModel = "Weapons/bodkin";
		this._resourceIcon = "Weapons/bodkin";
		this._name = "Bodkin";
		this._attackSpeed = 2.2f;
	}
}
