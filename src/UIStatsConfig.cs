/*
 * Shows calculated stats as read-only text. UpdateStats reads values from
 * PlayerData.Instance.Stats and writes them into the public Text fields, tinting a value with
 * MaxedColor once it reaches its cap. It runs on Start, on each enable, on level-up, on kill-count
 * changes and on the player-data refresh event. OnLevelUp only adapts the level-up signature to
 * UpdateStats.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows all calculated stats - damage, resistance, health, HR, hitchance, damage reduction...
/// </summary>
public class UIStatsConfig : MonoBehaviour 
{
    [Header("Stats")]
    public Text _healthText;
    public Text _regenText;
    public Text _aspeedText;
    public Text _mspeedText;
    public Text _lifeLeechText;
    public Text _damageReductionText;
    public Text _monstersKilledText;
    public Text _bossesKilledText;
    public Text _hitChanceText;

    [Header("Elemental damage")]
    public Text _physDmgText;
    public Text _bioDmgText;
    public Text _occDmgText;
    public Text _fireDmgText;

    [Header("Elemental resists")]
    public Text _physResText;
    public Text _bioResText;
    public Text _occResText;
    public Text _fireResText;

    void Start()
    {
        PlayerData.Instance.Stats.ON_LEVELLED_UP += OnLevelUp;
        PlayerData.Instance.ON_SHOULD_REFRESH_STATS += UpdateStats;
        PlayerData.Instance.Stats.ON_KILLCOUNT_CHANGED += UpdateStats;

        UpdateStats();
    }

    void OnDestroy()
    {
        PlayerData.Instance.Stats.ON_LEVELLED_UP -= OnLevelUp;
        PlayerData.Instance.ON_SHOULD_REFRESH_STATS -= UpdateStats;
        PlayerData.Instance.Stats.ON_KILLCOUNT_CHANGED -= UpdateStats;
    }

    void OnEnable() 
    {
        UpdateStats();
    }

    private void OnLevelUp(int curLevel) 
    {
        UpdateStats();        
    }

    private Color MaxedColor() 
    {
        return new Color(0.5f, 0.6f, 1f, 1f);
    }
    /// <summary>
    /// Recomputes every label on each call. The colours are reset first so that a stat which has
    /// fallen below its cap, for example after unequipping, loses the maxed tint from an earlier
    /// call.
    /// </summary>
    private void UpdateStats() 
    {
		// Reset colors
		_aspeedText.color = _physResText.color = _occResText.color = _fireResText.color = _bioResText.color = 
		_hitChanceText.color = _damageReductionText.color = Color.white;

        // Fractions become whole percentages through RoundToInt; for example, 0.127 shows as
        // "13%".
        _lifeLeechText.text = Mathf.RoundToInt(PlayerData.Instance.Stats.LifeLeech * 100).ToString() + "%";

        // The cap is MaxArmor + BaseMax, and the 0.001 margin counts values that land just under
        // it as maxed. Example: with a cap of 0.75, armour of 0.7495 passes (0.7495 ≥ 0.749).
        if (PlayerData.Instance.Stats.Armor >= PlayerData.Instance.Stats.MaxArmor + PlayerData.Instance.Stats.BaseMax - 0.001f) 
        {
            _damageReductionText.color = MaxedColor();
        }
        _damageReductionText.text = Mathf.RoundToInt(PlayerData.Instance.Stats.Armor * 100).ToString() + "%";       

        if (PlayerData.Instance.Stats.RealToHit() >= PlayerData.Instance.Stats.MaxToHit + PlayerData.Instance.Stats.BaseMax - 0.001f) 
        {
            _hitChanceText.color = MaxedColor();
        }
        _hitChanceText.text = Mathf.RoundToInt(PlayerData.Instance.Stats.RealToHit() * 100).ToString() + "%";

        _healthText.text = PlayerData.Instance.Stats.RealMaxHealth.ToString();
        _regenText.text = PlayerData.Instance.Stats.HealthRegeneration.ToString("F2");
        
        var aWait = PlayerData.Instance.Stats.RealAttackWaitTime;
        _aspeedText.text = aWait.ToString("F2");

        // An attack wait time at or below 0.001 counts as maxed attack speed.
        if (aWait <= 0.001) 
        {
            _aspeedText.color = MaxedColor();
        }

        _monstersKilledText.text = PlayerData.Instance.Stats.MonstersKilled.ToString();
        // The label adds five per difficulty level to the bosses killed; for example, difficulty 2
        // with 3 bosses shows "13".
        _bossesKilledText.text = (PlayerData.Instance.Stats.DifficultyLevel * 5 + PlayerData.Instance.Stats.BossesKilled).ToString();

        if (PlayerData.Instance.Stats.ResistanceBio >= PlayerData.Instance.Stats.MaxResists + PlayerData.Instance.Stats.BaseMax - 0.001f) 
        {
            _bioResText.color = MaxedColor();
        }

        if (PlayerData.Instance.Stats.ResistanceFire >= PlayerData.Instance.Stats.MaxResists + PlayerData.Instance.Stats.BaseMax - 0.001f) 
        {
            _fireResText.color = MaxedColor();
        }

        if (PlayerData.Instance.Stats.ResistanceOccult >= PlayerData.Instance.Stats.MaxResists + PlayerData.Instance.Stats.BaseMax - 0.001f)
        {
            _occResText.color = MaxedColor();
        }

        if (PlayerData.Instance.Stats.ResistancePhysical >= PlayerData.Instance.Stats.MaxResists + PlayerData.Instance.Stats.BaseMax - 0.001f)
        {
            _physResText.color = MaxedColor();
        }

        // Resistances are truncated by the int cast rather than rounded, so 0.499 shows "49%"
        // while RoundToInt above would give 50.
        _bioResText.text = ((int)(PlayerData.Instance.Stats.ResistanceBio * 100)).ToString() + "%";
        _fireResText.text = ((int)(PlayerData.Instance.Stats.ResistanceFire * 100)).ToString() + "%";
        _occResText.text = ((int)(PlayerData.Instance.Stats.ResistanceOccult * 100)).ToString() + "%";
        _physResText.text = ((int)(PlayerData.Instance.Stats.ResistancePhysical * 100)).ToString() + "%";

        // Damage values are rounded to whole numbers before display; for example, 12.6 shows "13".
        _physDmgText.text = Mathf.Round(PlayerData.Instance.Stats.RealDamagePhysical().Value).ToString();
        _fireDmgText.text = Mathf.Round(PlayerData.Instance.Stats.RealDamageFire().Value).ToString();
        _occDmgText.text = Mathf.Round(PlayerData.Instance.Stats.RealDamageOccult().Value).ToString();
        _bioDmgText.text = Mathf.Round(PlayerData.Instance.Stats.RealDamageBio().Value).ToString();
    }
}
