/*
 * Popup showing one enemy's name, icon, resistances and damage types, with two toggle pairs for a
 * behaviour choice and a weapon-set choice. Init fills it from an Enemy and the stored values.
 * Every toggle change raises the matching delegate with the popup itself. Listeners read the
 * choice back through SliderValue and SliderWeaponsValue as -1, 0 or 1, with Type saying which
 * slot it belongs to.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBehaviourEnemyDetails : MonoBehaviour {
    public delegate void SliderValueChanged(UIBehaviourEnemyDetails element);
    public delegate void SliderValueWeaponsChanged(UIBehaviourEnemyDetails element);
    /// <summary>
    /// Invoked with this popup on a toggle change; UIBehaviourMod reads Type, IsBoss and the
    /// current values from it.
    /// </summary>
    public SliderValueChanged ON_SLIDER_VALUE_CHANGED;
    public SliderValueChanged ON_SLIDER_VALUE_WEAPONS_CHANGED;

    [SerializeField]
    private Text _nameText;
    [SerializeField]
    private Text _resText;
    [SerializeField]
    private Text _atkText;
    [SerializeField]
    private Image _enemyIcon;

    [SerializeField]
    private Toggle _toggleAttack;
    [SerializeField]
    private Toggle _toggleAvoid;
    [SerializeField]
    private Toggle _togglePrimary;
    [SerializeField]
    private Toggle _toggleSecondary;
    [SerializeField]
    private GameObject _behaviourContainer;

    private int _type;

    public bool IsAssigned {
        get {
            return _isAssigned;
        }
    }

    /// <summary>
    /// Attack maps to 1, Avoid to -1 and neither to 0; Attack wins if both are on.
    /// </summary>
    public float SliderValue {
        get {
            float v = 0;
            if (_toggleAttack.isOn) {
                v = 1;
            } else if (_toggleAvoid.isOn) {
                v = -1;
            }
            
            return v;
        }
    }

    /// <summary>
    /// Secondary maps to -1, Primary to 1 and neither to 0; Secondary is checked first, so it wins
    /// if both are on.
    /// </summary>
    public float SliderWeaponsValue {
        get {
            float v = 0;
            if (_toggleSecondary.isOn) {
                v = -1;
            } else if (_togglePrimary.isOn) {
                v = 1;
            }
            
            return v;
        }
    }

    public bool IsBoss {
        get {
            return _isBoss;
        }
    }
    public int Type {
        get {
            return _type;
        }
        set {
            _type = value;
        }
    }

    private bool _isAssigned;

    private bool _isBoss; 

    public void Init(Enemy e, Sprite enemySprite, float sliderValue, float weaponValue, bool isBoss = false) {
        _isBoss = isBoss;

        // For bosses the behaviour container is hidden.
        _behaviourContainer.SetActive(!isBoss);

        _isAssigned = true;
        _type = e.Type;
        _nameText.text = e.Name;
        _enemyIcon.sprite = enemySprite;

        // Lists each element whose value is above zero, each followed by ", ". Fire plus physical
        // resistance gives "Fire, Phys, ".
        _resText.text = string.Empty;
        if (e.ResFire > 0) {
            _resText.text += "Fire, ";
        }
        if (e.ResBio > 0) {
            _resText.text += "Bio, ";
        }
        if (e.ResOccult > 0) {
            _resText.text += "Occ, ";
        }
        if (e.ResPhysical > 0) {
            _resText.text += "Phys, ";
        }

        _atkText.text = string.Empty;
        if (e.FireDamage > 0) {
            _atkText.text += "Fire, ";
        }
        if (e.BioDamage > 0) {
            _atkText.text += "Bio, ";
        }
        if (e.OccultDamage > 0) {
            _atkText.text += "Occ, ";
        }
        if (e.PhysicalDamage > 0) {
            _atkText.text += "Phys, ";
        }

        // Both toggles are cleared before one is set, so a value other than -1 or 1 leaves both
        // off and reads back as 0. Setting isOn raises onValueChanged when the value changes, so
        // once Start has run, Init itself can fire the delegates.
        _toggleAttack.isOn = false;
        _toggleAvoid.isOn = false;

        if (sliderValue == -1) {
            _toggleAvoid.isOn = true;
        } else if (sliderValue == 1) {
            _toggleAttack.isOn = true;
        }

        _toggleSecondary.isOn = false;
        _togglePrimary.isOn = false;
        if (weaponValue == -1) {
            _toggleSecondary.isOn = true;
        } else if ( weaponValue == 1 ) {
            _togglePrimary.isOn = true;
        }


    }

    // Use this for initialization
    void Start () {
        // Both toggles of a pair share one handler. The bool argument is ignored; listeners read
        // the pair's state through the properties.
        _toggleAttack.onValueChanged.AddListener(OnSliderValueChanged);
        _toggleAvoid.onValueChanged.AddListener(OnSliderValueChanged);
        _togglePrimary.onValueChanged.AddListener(OnSliderWeaponsChanged);
        _toggleSecondary.onValueChanged.AddListener(OnSliderWeaponsChanged);
    }
	
    void OnSliderValueChanged(bool v) {
        if (ON_SLIDER_VALUE_CHANGED != null) {
            ON_SLIDER_VALUE_CHANGED(this);
        }
    }

    void OnSliderWeaponsChanged(bool v) {
        if (ON_SLIDER_VALUE_WEAPONS_CHANGED != null) {
            ON_SLIDER_VALUE_WEAPONS_CHANGED(this);
        }
    }
}
