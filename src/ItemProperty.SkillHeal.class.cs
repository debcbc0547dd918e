/// <summary>
/// Grants points to the active skill at index 5 while enabled and removes them when disabled. Init
/// draws from 0 to the item level and clamps the result to 1..10.
/// </summary>
[System.Serializable]
public class SkillHeal : ItemProperty
{
    public SkillHeal() : base() { }

    public override void Init(int iLevel)
    {
        // Level 0 draws only 0, which is raised to 1; level 4 draws 0 to 4.
        _value = UnityEngine.Random.Range(0, iLevel + 1);
        if (_value < 1)
            _value = 1;
        else if (_value > 10)
            _value = 10;

        _description = "Active skill: Heal (" + _value.ToString() + ")";

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Skills.AssignActiveSkillPoints(5, _value);
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Skills.RemoveActiveSkillPoints(5, _value);
    }
}
