/*
 * Slicer: multiplier 4 is set ahead of the base Init, then hit chance 75, art, name and attack
 * speed 1.8.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Slicer : BaseOneHander
{

	public Slicer ()
	{
	}
	
	public override void Init(int iLevel, int grade)
	{
		this._damageMultiplier = 4;
		base.Init(iLevel, grade);
		this._hitChance.Init(75);
		this._resourceModel = "Weapons/slicer";
		this._resourceIcon = "Weapons/slicer";
		this._name = "Slicer";
		this._attackSpeed = 1.8f;
	}
}
