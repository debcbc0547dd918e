/*
 * Shared armor setup. Init creates the defense property, fills in generic defaults and then calls
 * Upgrade once per grade. Each Upgrade raises the grade, resets defense and re-rolls the other
 * properties. Subclasses must set _baseValue before calling this Init, because every Upgrade reads
 * it, and they overwrite the defaults after it returns.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BaseArmor : InventoryItem
{

	protected ItemProperty _baseDefense;
	protected int _baseValue;
	
	public BaseArmor()
	{

	}
	
	public override void Init(int iLevel, int grade)
	{
		this._baseDefense = new Armor();

		this._properties.Add(this._baseDefense);
		this._itemType = ItemType.ARMOR;
		this._resourceModel = "Armors/leathervest";
		this._resourceIcon = "armor";
		this._name = "Armor";
		this._hands = 0;
		this._attackSpeed = 0f;
		
		// With grade 0 the loop does not run, so _baseDefense is never given a value here.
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
		Debug.Log("Upgradee grade: " + this._grade);
		// Defense grows by one per grade. With _baseValue 17, the call at grade 3 passes 17 + 2 =
		// 19.
		this._baseDefense.Init(this._baseValue + (this._grade - 1));
		foreach(ItemProperty prop in this._properties)
		{
			if(!(prop is Armor))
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
