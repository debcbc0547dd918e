/*
 * Shared setup for one-handed weapons. Init creates base damage and hit-chance properties, sets
 * defaults and calls Upgrade once per grade. Upgrade scales damage from _damageMultiplier, which
 * subclasses must set before calling Init, and re-rolls the extra properties other than damage and
 * hit chance.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BaseOneHander: InventoryItem {

	protected BaseDamage _baseDamage;
	public BaseDamage BaseDamage
	{
		get{return this._baseDamage;}
	}
	protected ToHit _hitChance;
	public ToHit HitChance
	{
		get{return this._hitChance;}
	}
	protected int _damageMultiplier;

	public BaseOneHander()
	{

	}

	public override void Init(int iLevel, int grade)
	{
		this._baseDamage = new BaseDamage();
		this._hitChance = new ToHit();
		this._hitChance.Init(3);

		this._properties.Add(this._baseDamage);
		this._properties.Add(this._hitChance);
		this._itemType = ItemType.WEAPON;
		this._resourceIcon = "axe";
		this._name = "Chopper";
		this._hands = 1;
		this._attackSpeed = 3.0f;

		for (int indx = 0; indx < grade; indx++) 
		{
			Upgrade();
		}

		base.Init(iLevel, grade);
	}
	
	public override void Upgrade()
	{
		base.Upgrade();
		if(this.IsEquipped)
		{
			this.OnUnequip();
		}
		this._grade++;
		// The damage target is m + m·(grade−1)/4, truncated. With m=4 at grade 3 it is 6. With m=3
		// at grade 2 it is 3.75, truncated to 3, which BaseDamage turns into one more than its
		// current value.
		this._baseDamage.Init((int)(this._damageMultiplier + this._damageMultiplier * ((this._grade - 1f)/4f)));
		foreach(ItemProperty prop in this._properties)
		{
			if(!(prop is BaseDamage) && !(prop is ToHit))
			{
				prop.Init(this._grade);
			}
		}
		if(this.IsEquipped)
		{
			this.OnEquip();
		}
	}
}
