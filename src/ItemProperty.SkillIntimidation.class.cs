/// <summary>
/// Adds points to the active skill at index 4 while enabled and removes them when disabled. Init
/// draws from 0 to the item level and keeps the result within 1..10.
/// </summary>
[System.Serializable]
public class SkillIntimidation : ItemProperty
{
    public SkillIntimidation() : base() { }

    public override void Init(int iLevel)
    {
        // The int maximum is exclusive, so level 5 draws 0 to 5, with 0 lifted to 1.
        _value = UnityEngine.Random.Range(0, iLevel + 1);
        if (_value < 1)
            _value = 1;
        else if (_value > 10)
            _value = 10;

        _description = "Active skill: Intimidation (" + _value.ToString() + ")";

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Skills.AssignActiveSkillPoints(4, _value);
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Skills.RemoveActiveSkillPoints(4, _value);
    }
}
