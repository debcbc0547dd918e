/*
 * Machete: multiplier 5 is set before the one-hander Init reads it, then hit chance 70, art, name,
 * one hand and attack speed 1.8.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Machete : BaseOneHander {
	
	public Machete ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 5;
		base.Init(iLevel, grade);
		this._hitChance.Init(70);
		this._itemType = ItemType.WEAPON;
		this._resourceModel = "Weapons/machete";
		this._resourceIcon = "Weapons/machete";
		this._name = "Machete";
		this._hands = 1;
		this._attackSpeed = 1.8f;
	}
	
}
