/*
 * Chopper: multiplier 4 is set ahead of the one-hander Init, then hit chance 70, art, name and
 * attack speed 1.7 replace the defaults.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Chopper : BaseOneHander
{

	public Chopper ()
	{
	}

	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 4;
		base.Init(iLevel, grade);
		this._hitChance.Init(70);
		this._name = "Chopper";
		this._resourceModel = "Weapons/axe";
		this._resourceIcon = "Weapons/chopper";
		this._hands = 1;
		this._attackSpeed = 1.7f;
	}

}
