/// <summary>
/// A single resistance value added to all four player resistances (physical, fire, bio and occult)
/// while enabled. Init chooses a range by item level, keeps the larger of a new draw and the
/// current value, and shows it as a truncated percentage.
/// </summary>
[System.Serializable]
public class ResistAll : ItemProperty
{
    float _resValue;

    public ResistAll()
        : base()
    {

    }



    public override void Init(int iLevel)
    {
        float min, max;
        max = 0.01f;
        // Ranges step from 0.01–0.08 at level 1 or less up to 0.05–0.2 above level 7. Level 3, for
        // example, draws 0.03 to 0.13, and a draw of 0.129 shows as 12%.
        if (iLevel <= 1)
        {
            min = 0.01f;
            max = 0.08f;
        }
        else if (iLevel <= 2)
        {
            min = 0.02f;
            max = 0.1f;
        }
        else if (iLevel <= 3)
        {
            min = 0.03f;
            max = 0.13f;
        }
        else if (iLevel <= 5)
        {
            min = 0.04f;
            max = 0.15f;
        }
        else if (iLevel <= 7)
        {
            min = 0.05f;
            max = 0.17f;
        }
        else
        {
            min = 0.05f;
            max = 0.2f;
        }

        float resValue = UnityEngine.Random.Range(min, max);
        if (resValue > _resValue)
            _resValue = resValue;

        _description = "Resist all: +" + ((int)(_resValue * 100)).ToString() + "%";
        _prefixes = new string[] { "Resistant", "Anchored", "Moonlight", "Pentacle", "All-seeing" };

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.ResistancePhysical += _resValue;
        PlayerData.Instance.Stats.ResistanceFire += _resValue;
        PlayerData.Instance.Stats.ResistanceBio += _resValue;
        PlayerData.Instance.Stats.ResistanceOccult += _resValue;
    }
    /// <summary>
    /// Subtracts the same value from the same four stats. _resValue must therefore not change
    /// between enable and disable, or the totals will not return to where they were.
    /// </summary>
    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.ResistancePhysical -= _resValue;
        PlayerData.Instance.Stats.ResistanceFire -= _resValue;
        PlayerData.Instance.Stats.ResistanceBio -= _resValue;
        PlayerData.Instance.Stats.ResistanceOccult -= _resValue;
    }
}
