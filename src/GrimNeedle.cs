/*
 * Grim needle: multiplier 3 is set before the base Init, then hit chance 75, art, name and a fast
 * 2.6 attack speed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GrimNeedle : BaseOneHander {
	
	public GrimNeedle ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 3;
		base.Init(iLevel, grade);
		this._hitChance.Init(75);
		this._resourceModel = "Weapons/grimneedle";
		this._resourceIcon = "Weapons/grimneedle";
		this._name = "Grim needle";
		this._attackSpeed = 2.6f;
	}
}
