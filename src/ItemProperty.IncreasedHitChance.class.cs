/// <summary>
/// Hit-chance bonus added to the player's Stats.ToHit while enabled. Init draws from a range chosen
/// by item level and keeps the larger of the draw and the current value.
/// </summary>
[System.Serializable]
public class IncreasedHitChance : ItemProperty
{

    float _toHitValue;

    public IncreasedHitChance()
        : base()
    {

    }

    public float ToHitValue { get { return _toHitValue; } }

    public override void Init(int iLevel)
    {
        float min, max;

        max = 0.01f;
        // Ranges rise from 0.01–0.05 at level 1 or less to 0.05–0.1 above level 6. Level 3, for
        // example, draws 0.03 to 0.09.
        if (iLevel <= 1)
        {
            min = 0.01f;
            max = 0.05f;
        }
        else if (iLevel <= 2)
        {
            min = 0.02f;
            max = 0.07f;
        }
        else if (iLevel <= 4)
        {
            min = 0.03f;
            max = 0.09f;
        }
        else if (iLevel <= 6)
        {
            min = 0.04f;
            max = 0.1f;
        }
        else
        {
            min = 0.05f;
            max = 0.1f;
        }

        float toHitValue = UnityEngine.Random.Range(min, max);
        if (toHitValue > _toHitValue)
            _toHitValue = toHitValue;

        // The percentage is truncated, not rounded: 0.079 shows as 7%.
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
