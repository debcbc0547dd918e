/*
 * A mutable pair of a damage type and an amount; Value can change after creation, which Enemy uses
 * to rescale a hit before reflecting it.
 */
using UnityEngine;

public class Damage
{
	public enum DamageType 
	{ 
		BIO,
		OCCULT,
		FIRE,
		PHYSICAL,
		BLUNT,
	}

	private float _value;
	private DamageType _type;

	public Damage(DamageType type, float value)
	{
		Set(type, value);
	}

	public float Value
	{
		get
		{
			return _value;
		}
		set
		{
			_value = value;
		}
	}

	public DamageType Type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
		}
	}

	public void Set(DamageType type, float value)
	{
		_value = value;
		_type = type;
	}


}
