/*
 * Shank: the lowest multiplier shown, 2, is set before the one-hander Init, then hit chance 80,
 * art, name and attack speed 2.3.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Shank : BaseOneHander {

	public Shank ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 2;
		base.Init(iLevel, grade);
		this._hitChance.Init(80);
		this._itemType = ItemType.WEAPON;
		this._resourceModel = "Weapons/shank";
		this._resourceIcon = "Weapons/shank";
		this._name = "Shank";
		this._hands = 1;
		this._attackSpeed = 2.3f;
	}
}
