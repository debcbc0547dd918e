/*
 * Represents one skill button bound to _skillId. It refreshes its level text, icon and plus marker
 * on Start and whenever the skill points change. The IsLocked setter greys the icon and hides the
 * level text and the plus marker. UpdateButton shows the plus marker only when unused points
 * exist, the button is unlocked and fewer than 10 points are assigned.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single skill screen button
/// </summary>
public class UISkillButton : MonoBehaviour 
{
    [SerializeField]
    private int _skillId;

    [SerializeField]
    private Text _skillLevelText;

    [SerializeField]
    private Image _skillIcon;

    [SerializeField]
    private GameObject _plusIcon;

    private bool _isLocked;
    /// <summary>
    /// Unlocking restores the icon colour and the level text but does not re-show the plus marker;
    /// only UpdateButton turns it on.
    /// </summary>
    public bool IsLocked 
    {
        get 
        {
            return _isLocked;
        }
        set 
        {
            _isLocked = value;

            // Update skill icon and text
            _skillIcon.color = _isLocked ? new Color (0.33f, 0.33f, 0.33f, 1f) : new Color (1f, 1f, 1f, 1f);       
            if (_isLocked) {
                _plusIcon.SetActive (false);
            }
            _skillLevelText.gameObject.SetActive (!_isLocked);
        }
    }

    void Start() 
    {
        PlayerData.Instance.Skills.ON_SKILLPOINTS_CHANGED += OnSkillPointsChanged;
        UpdateButton();
    }

    void OnDestroy() 
    {
        PlayerData.Instance.Skills.ON_SKILLPOINTS_CHANGED -= OnSkillPointsChanged;
    }

    private void OnSkillPointsChanged(int unusedPoints) 
    {
        UpdateButton();
    }

    public int SkillId 
    {
        get 
        { 
            return _skillId;
        }
    }

    /// <summary>
    /// With no unused points the marker is hidden. If points exist but the button is locked or
    /// already at 10, the marker is left as it is here, and the IsLocked setter has already hidden
    /// it on lock.
    /// </summary>
    public void UpdateButton()
    {
        _skillLevelText.text  = PlayerData.Instance.Skills.GetAssignedSkillPoints(_skillId).ToString();
        Skill skill = PlayerData.Instance.Skills.GetSkill(_skillId);
        if (skill != null) 
        {
            // The sprite is loaded from Resources under "Skill Icons/" each time the button
            // updates.
            _skillIcon.sprite = Resources.Load<Sprite>("Skill Icons/" + skill.IconResource);
        }

        if (_plusIcon != null && PlayerData.Instance.Skills.UnusedSkillPoints > 0) 
        {
            if (!IsLocked && PlayerData.Instance.Skills.GetAssignedSkillPoints(_skillId) < 10)
            {
                _plusIcon.SetActive(true);
            }
        } 
        else if (_plusIcon != null) 
        {
            _plusIcon.SetActive (false);
        }
    }
}
