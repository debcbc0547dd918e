/*
 * Bludgeon: multiplier 3 is stored before the one-hander Init runs its upgrades. Hit chance 70,
 * art, name and a slow 1.6 attack speed are set afterwards.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Bludgeon : BaseOneHander
{

	public Bludgeon ()
	{
	}

	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 3;
		base.Init(iLevel, grade);
		this._hitChance.Init(70);
		this._itemType = ItemType.WEAPON;
		this._resourceModel = "Weapons/bludgeon";
		this._resourceIcon = "Weapons/bludgeon";
		this._name = "Bludgeon";
		this._hands = 1;
		this._attackSpeed = 1.6f;
	}
}
