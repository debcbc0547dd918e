/// <summary>
/// Health-regeneration bonus added to the player's Stats.HealthRegeneration while enabled. Init
/// keeps the larger of a new draw and the current value, with a floor of 0.01.
/// </summary>
[System.Serializable]
public class IncreasedRegeneration : ItemProperty
{
    float _regenValue;

    public IncreasedRegeneration()
        : base()
    {

    }



    public override void Init(int iLevel)
    {
        // Scales with level: level 3 draws 0.15 to 0.303, while level 0 draws 0 and is raised to
        // 0.01.
        float regenValue = UnityEngine.Random.Range(iLevel * 0.05f, iLevel * 0.101f);
        if (regenValue > _regenValue)
            _regenValue = regenValue;
        if (_regenValue < 0.01f)
            _regenValue = 0.01f;

        _description = "Regeneration: +" + _regenValue.ToString("F2");
        _prefixes = new string[] { "na", "na", "na", "na", "na" };

        base.Init(iLevel);
    }


    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.HealthRegeneration += _regenValue;
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.HealthRegeneration -= _regenValue;
    }
}
