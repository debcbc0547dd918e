/*
 * Lid sets _baseValue 2 before base Init and keeps the base shield's lid model and name.
 */
using UnityEngine;

[System.Serializable]
public class Lid : BaseShield
{
    public override void Init(int iLevel, int grade)
    {
        _baseValue = 2;
        
        base.Init(iLevel, grade);
    }
}
