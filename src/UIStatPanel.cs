/*
 * Shows one stat row on the stats screen: a base value with an optional "+extra" suffix. Plus and
 * minus clicks go to whoever subscribed to its delegates, and the panel passes itself so one
 * handler can serve several panels told apart by Type.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single status pane on Stats screen
/// </summary>
public class UIStatPanel : MonoBehaviour 
{
    public enum StatType
    {
        PHYSICAL = 0,
        OCCULT = 1,
        SPEED = 2,
        HEALTH = 3,
        BATTERY = 4,
    }

    public StatType Type;

    [SerializeField]
    private Text _statValueText;

    [SerializeField]
    private GameObject _plusIcon;

    private int _statValue;
    /// <summary>
    /// IncrementStatValue changes only the base value; the extra part stays until SetStatValue
    /// replaces it.
    /// </summary>
    private int _extraStatValue;

    public delegate void PlusClicked(UIStatPanel stat);
    public PlusClicked ON_PLUS_CLICKED;

    public delegate void MinusClicked(UIStatPanel stat);
    public MinusClicked ON_MINUS_CLICKED;

    public void IncrementStatValue() 
    {
        _statValue++;
        SetText();
    }

    public void SetStatValue(int stat, int extra = 0) 
    {
        _statValue = stat;
        _extraStatValue = extra;
        SetText();
    }

    /// <summary>
    /// Example: SetStatValue(12, 3) shows "12 +3", an extra of 0 shows just "12", and an extra of
    /// -2 shows "12 +-2".
    /// </summary>
    private void SetText()
    {
        _statValueText.text = _statValue.ToString();
        if (_extraStatValue != 0)
        {
            _statValueText.text += " +" + _extraStatValue.ToString();
        }
    }

    public void ShowPlusIcon() 
    {
        _plusIcon.SetActive(true);
    }

    public void HidePlusIcon()
    {
        _plusIcon.SetActive(false);
    }

    /// <summary>
    /// Does nothing when no handler is attached.
    /// </summary>
    public void OnPlusClicked() 
    {
        if (ON_PLUS_CLICKED != null) 
        {
            ON_PLUS_CLICKED(this);
        }
    }

    public void OnMinusClicked() 
    {
        if (ON_MINUS_CLICKED != null) 
        {
            ON_MINUS_CLICKED(this);
        }
    }
}
