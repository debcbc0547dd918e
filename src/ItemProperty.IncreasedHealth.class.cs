/// <summary>
/// Flat health bonus added to the player's Stats.ExtraHealthStat while enabled. Init keeps the
/// larger of a new draw and the current value, and never goes below 1.
/// </summary>
[System.Serializable]
public class IncreasedHealth : ItemProperty
{
    public IncreasedHealth() : base() { }

    public override void Init(int iLevel)
    {
        // Int Random.Range excludes its maximum, so level 2 gives 10 to 49.
        int healthValue = UnityEngine.Random.Range(iLevel * 5, iLevel * 25);
        if (healthValue > _value)
            _value = healthValue;
        if (_value < 1)
            _value = 1;

        _description = "Health: +" + _value.ToString();
        _prefixes = new string[] { "Comforting", "Spirited", "Vital", "Cardinal", "Vigorous" };

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.ExtraHealthStat += _value;
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.ExtraHealthStat -= _value;
    }
}
