/// <summary>
/// Occult resistance bonus added to the player's Stats.ResistanceOccult while enabled. Init selects
/// a range from the item level, keeps whichever is larger of a new draw and the current value, and
/// writes a truncated percentage.
/// </summary>
[System.Serializable]
public class ResistOccult : ItemProperty
{
    float _resValue;

    public ResistOccult()
        : base()
    {

    }



    public override void Init(int iLevel)
    {
        float min, max;
        max = 0.05f;
        // Six tiers run from 0.05–0.25 at level 1 or less to 0.1–0.5 above level 9. Level 2 draws
        // 0.06 to 0.3, and a draw of 0.159 shows as 15%.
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

        _description = "Resist occult: +" + ((int)(_resValue * 100)).ToString() + "%";
        _prefixes = new string[] { "Occult resistant (1)", "Occult resistant (2)", "Occult resistant (3)", "Occult resistant (4)", "Occult resistant (5)" };

        base.Init(iLevel);
    }

    protected override void EnableEffect()
    {
        PlayerData.Instance.Stats.ResistanceOccult += _resValue;
    }
    protected override void DisableEffect()
    {
        PlayerData.Instance.Stats.ResistanceOccult -= _resValue;
    }
}
