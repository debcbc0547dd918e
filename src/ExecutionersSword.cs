/*
 * Two-handed sword: multiplier 10 is set before the two-hander Init. Hit chance 75, art, the
 * "Decapitater" name and a slow 1.2 attack speed follow it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ExecutionersSword : BaseTwoHander
{
	public ExecutionersSword ()
	{
	}

	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 10;
		base.Init(iLevel, grade);
		this._hitChance.Init(75);
		this._resourceModel = "Weapons/executionerssword";
		this._resourceIcon = "Weapons/executionerssword";
		this._name = "Decapitater";
		this._attackSpeed = 1.2f;
	}

}
