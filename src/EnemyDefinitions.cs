/*
 * Numeric ids for the ten regular enemy types and three bosses; AllTypes returns the regular ones
 * in id order as a new array on each call.
 */
using UnityEngine;

public class EnemyDefinitions : MonoBehaviour 
{
	public enum EnemyType
	{
		IMP = 0,
		HORNEDFIEND = 1,
		GOATMAN = 2,
		HELLHOUND = 3,
		TERRORIMP = 4,
		MEDUSAE = 5,
		VILEBEAST = 6,
		SUCCUBUS = 7,
		MAGGOTDEMON = 8,
		HELLKNIGHT = 9,
	};

	public enum BossType
	{ 
		AAMON = 0,
		LAESTRYGONIAN = 1,
		SATAHN = 2,
	};

	public static EnemyType[] AllTypes()
	{
		return new EnemyType[]
		{
			EnemyType.IMP,
			EnemyType.HORNEDFIEND,
			EnemyType.GOATMAN,
			EnemyType.HELLHOUND,
			EnemyType.TERRORIMP,
			EnemyType.MEDUSAE,
			EnemyType.VILEBEAST,
			EnemyType.SUCCUBUS,
			EnemyType.MAGGOTDEMON,
			EnemyType.HELLKNIGHT,
		};
	}
}
