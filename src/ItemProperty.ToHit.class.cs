/// <summary>
/// Hit-chance bonus added to the player's Stats.ToHit while enabled. Init keeps the larger of a new
/// level-scaled draw and the current value, clamped to 0.01..0.75.
/// </summary>
[System.Serializable]
public class ToHit : ItemProperty
{

    float _toHitValue;

    public ToHit()
        : base()
    {

    }

    public float ToHitValue { get { return _toHitValue; } }

    public override void Init(int iLevel)
    {
        // Level 10 draws 0.08 to 0.1, which the description shows truncated as 8% to 10%. Level 1
        // draws at most 0.01, the floor.
        float toHitValue = UnityEngine.Random.Range(iLevel * 0.008f, iLevel * 0.01f);
        if (toHitValue > _toHitValue)
            _toHitValue = toHitValue;
        if (_toHitValue < 0.010f)
            _toHitValue = 0.010f;
        if (_toHitValue > 0.75f)
            _toHitValue = 0.75f;

        _description = "Hit chance: +" + ((int)(_toHitValue * 100)).ToString() + "%";

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.ToHit += _toHitValue;
    }

    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.ToHit -= _toHitValue;
    }
}
