/// <summary>
/// Grants points to the active skill at index 2 while enabled and removes them when disabled. Init
/// draws from 0 to the item level and clamps the result to 1..10.
/// </summary>
[System.Serializable]
public class SkillRage : ItemProperty
{
    public SkillRage() : base() { }

    public override void Init(int iLevel)
    {
        // Level 2 draws 0, 1 or 2, and a 0 becomes 1.
        _value = UnityEngine.Random.Range(0, iLevel + 1);
        if (_value < 1)
            _value = 1;
        else if (_value > 10)
            _value = 10;

        _description = "Active skill: Rage (" + _value.ToString() + ")";

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Skills.AssignActiveSkillPoints(2, _value);
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Skills.RemoveActiveSkillPoints(2, _value);
    }
}
