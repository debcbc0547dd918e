/// <summary>
/// Fire resistance bonus added to the player's Stats.ResistanceFire while enabled. Init picks a
/// range by item level and keeps the larger of a new draw and the current value, so a repeat Init
/// never lowers it.
/// </summary>
[System.Serializable]
public class ResistFire : ItemProperty
{
    float _resValue;

    public ResistFire()
        : base()
    {

    }



    public override void Init(int iLevel)
    {
        float min, max;
        max = 0.05f;
        // Six tiers run from 0.05–0.25 at level 1 or less to 0.1–0.5 above level 9. Level 8 draws
        // 0.09 to 0.45, shown truncated, so 0.449 reads as 44%.
        if (iLevel <= 1)
        {
            min = 0.05f;
            max = 0.25f;
        }
        else if (iLevel <= 2)
        {
            min = 0.06f;
            max = 0.3f;
        }
        else if (iLevel <= 4)
        {
            min = 0.07f;
            max = 0.35f;
        }
        else if (iLevel <= 6)
        {
            min = 0.08f;
            max = 0.4f;
        }
        else if (iLevel <= 9)
        {
            min = 0.09f;
            max = 0.45f;
        }
        else
        {
            min = 0.1f;
            max = 0.5f;
        }

        float resValue = UnityEngine.Random.Range(min, max);
        if (resValue > _resValue)
            _resValue = resValue;

        _description = "Resist fire: +" + ((int)(_resValue * 100)).ToString() + "%";
        _prefixes = new string[] { "Fire resistant (1)", "Fire resistant (2)", "Fire resistant (3)", "Fire resistant (4)", "Fire resistant (5)" };

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.ResistanceFire += _resValue;
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.ResistanceFire -= _resValue;
    }
}
