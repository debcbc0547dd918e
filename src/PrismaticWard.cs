/*
 * A unique shield named "Motley ward" with two separate all-round resist properties. Each is
 * initialized on its own at the grade after the defender setup.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PrismaticWard: Defender 
{
	public PrismaticWard()
	{
		
	}
	
	public override void Init (int iLevel, int grade)
	{
		base.Init (iLevel, grade);
		this.IsUnique = true;
		this._name = "Motley ward";
		ItemProperty prop = new ResistAll();
		prop.Init(grade);
		this._properties.Add(prop);
		
		ItemProperty prop2 = new ResistAll();
		prop2.Init(grade);
		this._properties.Add(prop2);
	}
}
