/*
 * Runs the one-handed weapon setup, then sets the hand count to 2.
 */
using UnityEngine;

[System.Serializable]
public class BaseTwoHander : BaseOneHander
{
    public override void Init(int iLevel, int grade)
    {
        base.Init(iLevel, grade);

        _hands = 2;
    }
}
