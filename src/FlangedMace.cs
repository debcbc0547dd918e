/*
 * Weapon shown as "Spiked club": multiplier 4 is set before the one-hander Init, then hit chance
 * 70, art and speed 1.8.
 */
using UnityEngine;
using System;

[System.Serializable]
public class FlangedMace : BaseOneHander
{

	public FlangedMace ()
	{
	}

	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 4;
		base.Init(iLevel, grade);
		this._hitChance.Init(70);
		this._resourceModel = "Weapons/spikedclub";
		this._resourceIcon = "Weapons/spikedclub";
		this._name = "Spiked club";
		this._attackSpeed = 1.8f;
	}

}
