/// <summary>
/// Armor bonus added to the player's Stats.Armor while enabled. Init takes a fresh level-based draw
/// if it beats the current value by more than 0.01, and otherwise adds 0.01; the result is then
/// clamped to 0.011..0.8.
/// </summary>
[System.Serializable]
public class Armor : ItemProperty
{
    float _armorValue;

    public Armor()
        : base()
    {

    }

    public float ArmorValue { get { return _armorValue; } }

    public override void Init(int iLevel)
    {
        // Level 2 gives 0.041 to 0.061. The description rounds, so 0.05 reads as 5%.
        float armorValue = 0.011f + iLevel * 0.015f + UnityEngine.Random.Range(0f, 0.02f);
        if (armorValue > _armorValue + 0.01f)
            _armorValue = armorValue;
        else
            _armorValue += 0.01f;
        if (_armorValue < 0.011f)
            _armorValue = 0.011f;
        if (_armorValue > 0.8f)
            _armorValue = 0.8f;

        _description = "Armor: +" + UnityEngine.Mathf.RoundToInt(_armorValue * 100f).ToString() + "%";
        if (_armorValue >= 0.8f)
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
