/*
 * Blade: multiplier 3 is set before the shared one-hander Init because the upgrades inside it read
 * it. Hit chance, art, name and speed are applied afterwards.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Blade : BaseOneHander
{
	public Blade ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 3;
		base.Init(iLevel, grade);
		this._hitChance.Init(75);
		this._itemType = ItemType.WEAPON;
		this._resourceModel = "Weapons/blade";
		this._resourceIcon = "Weapons/blade";
		this._name = "Blade";
		this._hands = 1;
		this._attackSpeed = 2f;
	}
}
