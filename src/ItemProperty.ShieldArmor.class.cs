/// <summary>
/// Armor bonus added to the player's Stats.Armor while enabled, capped at 0.3. Each Init takes a
/// fresh level-based draw if it beats the current value by more than 0.01, otherwise adds 0.01, and
/// then clamps the result to 0.011..0.3.
/// </summary>
[System.Serializable]
public class ShieldArmor : ItemProperty
{
    float _armorValue;

    public ShieldArmor()
        : base()
    {

    }

    public float ArmorValue { get { return _armorValue; } }

    public override void Init(int iLevel)
    {
        float armorValue = 0.011f + iLevel * 0.015f + UnityEngine.Random.Range(0f, 0.02f);
        if (armorValue > _armorValue + 0.01f)
            _armorValue = armorValue;
        else
            _armorValue += 0.01f;
        if (_armorValue < 0.011f)
            _armorValue = 0.011f;
        if (_armorValue > 0.3f)
            _armorValue = 0.3f;

        // The percentage is truncated rather than rounded, so 0.299 shows as 29%. " (max)" is
        // appended only once the cap is reached.
        _description = "Armor: +" + ((int)(_armorValue * 100f)).ToString() + "%";
        if (_armorValue >= 0.3f)
            _description += " (max)";

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.Armor += _armorValue;
    }

    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.Armor -= _armorValue;
    }
}
