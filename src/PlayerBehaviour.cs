/*
 * Stores per-slot behaviour weights for enemy types and weapon sets, and tells listeners when any
 * of the three weight arrays is replaced. InitBehaviour fills the container with defaults: every
 * enemy enum value in declaration order, and three ten-slot arrays set to 1. An enemy type maps to
 * a slot by its position in BehaviourEnemies, which SetBehaviourValueByType and
 * GetEnemyBehaviourIndex search, while the integer getters index the arrays directly. Unlock
 * checks use a separate fixed list.
 */
using System;

public class PlayerBehaviour
{
	/// <summary>
	/// Serializable so the whole set of weights can be saved or swapped at once through Values.
	/// </summary>
	[System.Serializable]
	public class ValuesContainer
	{
		public int MaxBehaviours;

		public float[] BehaviourValues;

		public float[] BehaviourWeapons;

		public float[] BehaviourWeaponsBosses;

		public EnemyDefinitions.EnemyType[] BehaviourEnemies;
	}

	public delegate void BehaviourWeightChanged();

	/// <summary>
	/// Raised only by the three array setters; writing an element in place, as
	/// SetBehaviourValueByType does, does not raise it.
	/// </summary>
	public PlayerBehaviour.BehaviourWeightChanged ON_BEHAVIOUR_WEIGHT_CHANGED;

	private PlayerBehaviour.ValuesContainer _values = new PlayerBehaviour.ValuesContainer();

	private EnemyDefinitions.EnemyType[] _unlockedEnemies = new EnemyDefinitions.EnemyType[]
	{
		EnemyDefinitions.EnemyType.IMP,
		EnemyDefinitions.EnemyType.HELLHOUND,
		EnemyDefinitions.EnemyType.GOATMAN,
		EnemyDefinitions.EnemyType.HORNEDFIEND,
		EnemyDefinitions.EnemyType.HELLKNIGHT,
		EnemyDefinitions.EnemyType.MAGGOTDEMON,
		EnemyDefinitions.EnemyType.MEDUSAE,
		EnemyDefinitions.EnemyType.SUCCUBUS,
		EnemyDefinitions.EnemyType.TERRORIMP,
		EnemyDefinitions.EnemyType.VILEBEAST
	};

	/// <summary>
	/// Replacing the container this way fires no change event.
	/// </summary>
	public PlayerBehaviour.ValuesContainer Values
	{
		get
		{
			return this._values;
		}
		set
		{
			this._values = value;
		}
	}

	/// <summary>
	/// Goes through the property setters, so the change event fires three times, once per weight
	/// array.
	/// </summary>
	public void InitBehaviour()
	{
		this.MaxBehaviours = 4;
		this.BehaviourEnemies = (EnemyDefinitions.EnemyType[])Enum.GetValues(typeof(EnemyDefinitions.EnemyType));
		this.BehaviourValues = new float[10];
		this.BehaviourWeapons = new float[10];
		this.BehaviourWeaponsBosses = new float[10];
		for (int i = 0; i < this.BehaviourValues.Length; i++)
		{
			this.BehaviourValues[i] = 1f;
		}
		for (int j = 0; j < this.BehaviourWeapons.Length; j++)
		{
			this.BehaviourWeapons[j] = 1f;
		}
		for (int k = 0; k < this.BehaviourWeaponsBosses.Length; k++)
		{
			this.BehaviourWeaponsBosses[k] = 1f;
		}
	}

	public int MaxBehaviours
	{
		get
		{
			return this._values.MaxBehaviours;
		}
		set
		{
			this._values.MaxBehaviours = value;
		}
	}

	public float[] BehaviourValues
	{
		get
		{
			return this._values.BehaviourValues;
		}
		set
		{
			this._values.BehaviourValues = value;
			if (this.ON_BEHAVIOUR_WEIGHT_CHANGED != null)
			{
				this.ON_BEHAVIOUR_WEIGHT_CHANGED();
			}
		}
	}

	public float[] BehaviourWeapons
	{
		get
		{
			return this._values.BehaviourWeapons;
		}
		set
		{
			this._values.BehaviourWeapons = value;
			if (this.ON_BEHAVIOUR_WEIGHT_CHANGED != null)
			{
				this.ON_BEHAVIOUR_WEIGHT_CHANGED();
			}
		}
	}

	public float[] BehaviourWeaponsBosses
	{
		get
		{
			return this._values.BehaviourWeaponsBosses;
		}
		set
		{
			this._values.BehaviourWeaponsBosses = value;
			if (this.ON_BEHAVIOUR_WEIGHT_CHANGED != null)
			{
				this.ON_BEHAVIOUR_WEIGHT_CHANGED();
			}
		}
	}

	public EnemyDefinitions.EnemyType[] BehaviourEnemies
	{
		get
		{
			return this._values.BehaviourEnemies;
		}
		set
		{
			this._values.BehaviourEnemies = value;
		}
	}

	public float GetBehaviourValueByType(int type)
	{
		return this._values.BehaviourValues[type];
	}

	public float GetWeaponsetByType(int type)
	{
		return this._values.BehaviourWeapons[type];
	}

	public float GetWeaponsetBossesByType(int type)
	{
		return this._values.BehaviourWeaponsBosses[type];
	}

	public void SetBehaviourValueByType(EnemyDefinitions.EnemyType type, float value)
	{
		int index = 0;
		// Writes every slot whose enemy equals type, so duplicates in BehaviourEnemies all get the
		// value; an absent type changes nothing.
		foreach (EnemyDefinitions.EnemyType enemyType in this._values.BehaviourEnemies)
		{
			if (enemyType == type)
			{
				this._values.BehaviourValues[index] = value;
			}
			index++;
		}
	}

	/// <summary>
	/// Returns the first matching position, or -1 when type is not listed.
	/// </summary>
	public int GetEnemyBehaviourIndex(EnemyDefinitions.EnemyType type)
	{
		int index = 0;
		foreach (EnemyDefinitions.EnemyType enemyType in this._values.BehaviourEnemies)
		{
			if (type == enemyType)
			{
				return index;
			}
			index++;
		}
		return -1;
	}

	/// <summary>
	/// Checks the fixed unlock list only, not BehaviourEnemies.
	/// </summary>
	public bool IsEnemyUnlocked(EnemyDefinitions.EnemyType type)
	{
		foreach (EnemyDefinitions.EnemyType enemyType in this._unlockedEnemies)
		{
			if (enemyType == type)
			{
				return true;
			}
		}
		return false;
	}

	public int GetEnemyWeight(int type)
	{
		if (this._values.BehaviourEnemies == null)
		{
			return 0;
		}
		// Scales the weight to a whole percentage and truncates: 1 gives 100, 0.555 gives 55.
		return (int)(this._values.BehaviourValues[type] * 100f);
	}
}
