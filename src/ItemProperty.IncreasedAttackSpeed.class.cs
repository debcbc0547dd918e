/// <summary>
/// Attack-speed bonus added to the player's Stats.IncreasedAttackSpeed while enabled. Init picks an
/// upper bound from the item-level tier and keeps the larger of the new draw and the current value,
/// so a repeat Init never lowers it.
/// </summary>
[System.Serializable]
public class IncreasedAttackSpeed : ItemProperty
{
    float _speedValue;

    public IncreasedAttackSpeed()
        : base()
    {

    }

    public override void Init(int iLevel)
    {
        float min;
        float max = 0.1f;
        // Tiers: level 1 or less goes up to 0.4, levels 2–3 up to 0.6, levels 4–6 up to 0.8, and
        // higher levels up to 1.01. The minimum is 0.101 in every tier.
        if (iLevel <= 1)
        {
            min = 0.101f;
            max = 0.4f;
        }
        else if (iLevel <= 3)
        {
            min = 0.101f;
            max = 0.6f;
        }
        else if (iLevel <= 6)
        {
            min = 0.101f;
            max = 0.8f;
        }
        else
        {
            min = 0.101f;
            max = 1.01f;
        }
        float speedValue = UnityEngine.Random.Range(min, max);

        if (speedValue > _speedValue)
            _speedValue = speedValue;

        _description = "Attack time: -" + _speedValue.ToString("F2");
        _prefixes = new string[] { "Swift", "Aerodynamic", "Accelerated", "Rapid", "Nanocomposite" };

        base.Init(iLevel);
    }


    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.IncreasedAttackSpeed += _speedValue;
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.IncreasedAttackSpeed -= _speedValue;
    }
}
