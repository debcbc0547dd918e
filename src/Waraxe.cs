/*
 * Waraxe: multiplier 5 is set before the base Init uses it, then hit chance 75, art, name and a
 * slow 1.6 speed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Waraxe : BaseOneHander {
	
	public Waraxe ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 5;
		base.Init(iLevel, grade);
		this._hitChance.Init(75);
		this._resourceModel = "Weapons/waraxe";
		this._resourceIcon = "Weapons/waraxe";
		this._name = "Waraxe";
		this._attackSpeed = 1.6f;
	}
}
