/*
 * Bloodletter: damage multiplier 4 is set ahead of the base Init that uses it, followed by hit
 * chance 80, art, name and attack speed 1.9.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Bloodletter: BaseOneHander
{
	public Bloodletter ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 4;
		base.Init(iLevel, grade);
		this._hitChance.Init(80);
		this._resourceModel = "Weapons/bloodletter";
		this._resourceIcon = "Weapons/bloodletter";
		this._name = "Bloodletter";
		this._attackSpeed = 1.9f;
	}
}
