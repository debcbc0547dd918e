using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A HUD button for one active skill. A click uses the skill on the player's current damage; the
/// cooldown shows as a fill.
/// </summary>
public class UIUseSkillButton : MonoBehaviour
{
    [SerializeField]
    private Image _icon;
    [SerializeField]
    private Image _cooldownOverlay;

    private Skill _skill;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            UseSkill();
        });
    }

    void Update()
    {
        if (_skill != null)
        {
            _cooldownOverlay.fillAmount = _skill.CooldownLeft() / _skill.CooldownTime;
        }
    }

    public void AssignSkill(Skill skill)
    {
        _skill = skill;
        _icon.sprite = Resources.Load<Sprite>("Skill Icons/" + skill.IconResource);
        gameObject.SetActive(true);
    }

    public void RemoveSkill()
    {
        _skill = null;
        gameObject.SetActive(false);
    }

    public void UseSkill()
    {
        if (_skill != null)
        {
            _skill.UseSkill(PlayerData.Instance.Stats.RealDamage());
        }
    }
}
