/// <summary>
/// Adds points to the active skill at index 3 while enabled and takes the same amount away when
/// disabled. Init draws from 0 to the item level and clamps the result to 1..10.
/// </summary>
[System.Serializable]
public class SkillFireByFriction : ItemProperty
{
    public SkillFireByFriction() : base() { }

    public override void Init(int iLevel)
    {
        // The int maximum is exclusive, so level 12 draws 0 to 12, and anything above 10 is cut to
        // 10.
        _value = UnityEngine.Random.Range(0, iLevel + 1);
        if (_value < 1)
            _value = 1;
        else if (_value > 10)
            _value = 10;

        _description = "Active skill: Fire Strike (" + _value.ToString() + ")";

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Skills.AssignActiveSkillPoints(3, _value);
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Skills.RemoveActiveSkillPoints(3, _value);
    }
}
