/*
 * Base for item bonuses: it holds the value, display text and prefix. Subclasses override Init,
 * calling this one last, and override EnableEffect and DisableEffect to change player stats.
 * IsActive is the switch that applies or removes those effects.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ItemProperty 
{

	protected string _description;
	protected int _value;

	protected int _minValue;
	public int MinValue
	{
		get{return this._minValue;}
	}

	protected int _maxValue;
	public int MaxValue
	{
		get{return this._maxValue;}
	}

	public int Value
	{
		get{return this._value;}
	}

	public string Description
	{
		get{return this._description;}
	}

	protected string _prefix;
	public string Prefix
	{
		get{return this._prefix;}
	}

	protected string[] _prefixes;

	private bool _isActive;
	public bool IsActive
	{
		get{return this._isActive;}
		// The setter does not compare with the old state, so setting true twice runs EnableEffect
		// twice.
		set
		{
			this._isActive = value;
			if(value)
			{
				this.EnableEffect();
			}
			else
				this.DisableEffect();
		}
	}

	protected virtual void EnableEffect()
	{

	}

	protected virtual void DisableEffect()
	{

	}

	public virtual void Init(int iLevel)
	{
		this._prefix = string.Empty;
	}

	/// <summary>
	/// Integer division pairs up levels: levels 1–2 give 1, levels 3–4 give 2, and level 5 gives 3.
	/// </summary>
	protected int Category(int iLevel)
	{
		return (iLevel + 1) / 2;
	}
}
