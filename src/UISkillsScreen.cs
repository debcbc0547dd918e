/*
 * Shows four tiers of UISkillButton children under _skills; a tier unlocks as points build up in
 * the tiers below it. A shared info popup shows the selected skill and lets the player assign a
 * point. Level-up and skill-point events redo the unused-point label and tier locking while the
 * screen is active, and rebuild the popup for _curSelectedSkill if it is showing.
 * OnAssignSkillpoint spends a point on _curSelectedSkill, so a popup must have been opened first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main skills screen - 4 tiers
/// </summary>
public class UISkillsScreen : MonoBehaviour 
{
    [Header ("Root references")]
    [SerializeField]
    private GameObject[] _skills;

    [SerializeField]
    private Text _unusedSkillPointsText;

    [Header ("Skill info popup")]
    [SerializeField]
    private GameObject _skillInfoPopup;

    [SerializeField]
    private Text _infoName;

    [SerializeField]
    private Text _infoType;

    [SerializeField]
    private Text _infoSpecs;

    [SerializeField]
    private Text _infoDescription;

    [SerializeField]
    private Image _infoIcon;

    [SerializeField]
    private Text _infoSkillPoints;

    [SerializeField]
    private GameObject _infoPlusButton;

    [SerializeField]
    private GameObject _lockedButton;

    /// <summary>
    /// Set each time OpenSkillPopup runs, and read by OnAssignSkillpoint and UpdateAll.
    /// </summary>
    private UISkillButton _curSelectedSkill;

    void Start()
    {
        PlayerData.Instance.Stats.ON_LEVELLED_UP += UpdateAll;
        PlayerData.Instance.Skills.ON_SKILLPOINTS_CHANGED += UpdateAll;
    }

    void OnDestroy()
    {
        PlayerData.Instance.Stats.ON_LEVELLED_UP -= UpdateAll;
        PlayerData.Instance.Skills.ON_SKILLPOINTS_CHANGED -= UpdateAll;
    }

    void OnEnable() 
    {
        // Close skill popup just in case we missed when we closed popup
        OnCloseSkillPopup();

        UpdateSkillPoints();
        LockTiers();
    }

    void OnDisable() 
    {
        OnCloseSkillPopup();
    }

    /// <summary>
    /// Serves both the level-up and the skill-point events, since both pass an int that is ignored.
    /// It skips work while the screen is hidden, because OnEnable redoes the same updates.
    /// </summary>
    private void UpdateAll(int level) 
    {
        if (!this.gameObject.activeSelf) 
        {
            return;
        }

        UpdateSkillPoints();
        LockTiers();

        // Also update popup greyout if we have active skill popup
        if (_skillInfoPopup.activeSelf)
        {
            StartCoroutine(OpenSkillPopup(_curSelectedSkill));
        }
    }

    private void UpdateSkillPoints() 
    {
        _unusedSkillPointsText.text = "Points: " + PlayerData.Instance.Skills.UnusedSkillPoints.ToString();

        if (PlayerData.Instance.Skills.UnusedSkillPoints <= 0) 
        {
            _infoPlusButton.SetActive(false);
        } 
        else 
        {
            _infoPlusButton.SetActive(true);
        }
    }

    /// <summary>
    /// Sums CurrentLevel over the skill buttons under each tier. The result array is fixed at 4, so
    /// _skills must not have more than four entries.
    /// </summary>
    private int[] GetPointsForEachTier()
    {
        int[] result = new int[4];
        int index = 0;

        foreach (GameObject tier in _skills)
        {
            int sumPoints = 0;
            UISkillButton[] skillButtons = tier.transform.GetComponentsInChildren<UISkillButton>();

            foreach (UISkillButton button in skillButtons) 
            {
                sumPoints += PlayerData.Instance.Skills.GetSkillById(button.SkillId).CurrentLevel;
            }

            result[index] = sumPoints;
            index++;
        }

        return result;
    }

    private void LockTier(int tier, bool locked)
    {
        UISkillButton[] skillButtons = _skills[tier].transform.GetComponentsInChildren<UISkillButton>();
        
        foreach (UISkillButton button in skillButtons) 
        {
            button.IsLocked = locked;
        }
    }

    private void LockTiers()
    {
        // Сначала их всех разлочим, а затем, посмотрев на сумму выше, решим что лочить.
        LockTier(1, false);
        LockTier(2, false);
        LockTier(3, false);
        LockTier(0, false);

        // The thresholds are cumulative: tiers 1–3 need 5 points in tier 0, tiers 2–3 need 10 in
        // tiers 0–1, and tier 3 needs 20 in tiers 0–2. Tier 0 is never locked.
        int[] pointsForEachTier = GetPointsForEachTier();

        // Example: tier points [6, 3, 0, 0]. Tier 0 passes (6 ≥ 5), but 6 + 3 = 9 < 10, so tiers 2
        // and 3 stay locked and tier 1 opens.
        if (pointsForEachTier[0] < 5) 
        {
            LockTier(1, true);
            LockTier(2, true);
            LockTier(3, true);
        } 
        else if (pointsForEachTier[0] + pointsForEachTier[1] < 10)
        {
            LockTier(2, true);
            LockTier(3, true);
        } 
        else if (pointsForEachTier[0] + pointsForEachTier[1] + pointsForEachTier[2] < 20)
        {
            LockTier(3, true);
        }
    }

    public void OnSkillClicked(UISkillButton button) 
    {
        StartCoroutine(OpenSkillPopup (button));
    }

    /// <summary>
    /// Runs as a coroutine. It fills the popup texts and chooses between the plus and locked
    /// buttons, then clears the icon and sets it again one frame later. The point count is written
    /// only after that frame.
    /// </summary>
    private IEnumerator OpenSkillPopup(UISkillButton button)
    {
        _skillInfoPopup.SetActive(true);
        _curSelectedSkill = button;

        Skill skill = PlayerData.Instance.Skills.GetSkillById (button.SkillId);

        _infoName.text = skill.SkillName;
        _infoDescription.text = skill.IsMaxLevel() ? "MAX LEVEL. " : string.Empty;
        _infoDescription.text += skill.SkillDescription;
        _infoSpecs.text = skill.SpecForLevel(skill.CurrentLevel);
        _infoIcon.sprite = Resources.Load<Sprite>("Skill Icons/" + skill.IconResource);

        // With no unused points, both buttons are hidden. Otherwise a locked or maxed skill shows
        // the locked button, and any other skill shows the plus button.
        if (PlayerData.Instance.Skills.UnusedSkillPoints <= 0) 
        {
            _lockedButton.SetActive(false);
            _infoPlusButton.SetActive(false);
        } 
        else if (button.IsLocked || skill.IsMaxLevel()) 
        {
            _lockedButton.SetActive(true);
            _infoPlusButton.SetActive(false);
        } 
        else 
        {
            _lockedButton.SetActive(false);
            _infoPlusButton.SetActive(true);
        }

        _infoIcon.sprite = null;
        yield return 0;
        _infoIcon.sprite = Resources.Load<Sprite>("Skill Icons/" + skill.IconResource);
        _infoSkillPoints.text = skill.CurrentLevel.ToString();
    }

    public void OnCloseSkillPopup()
    {
        _skillInfoPopup.SetActive(false);
    }

    /// <summary>
    /// Assumes the popup was opened so that _curSelectedSkill is set. After assigning, it refreshes
    /// the popup fields in place rather than reopening it.
    /// </summary>
    public void OnAssignSkillpoint()
    {
        PlayerData.Instance.Skills.AssignSkillPoint(_curSelectedSkill.SkillId);
        UpdateSkillPoints();

        Skill skill = PlayerData.Instance.Skills.GetSkillById(_curSelectedSkill.SkillId);
        _infoSpecs.text = skill.SpecForLevel(skill.CurrentLevel);
        _infoIcon.sprite = Resources.Load<Sprite>("Skill Icons/" + skill.IconResource);
        _infoSkillPoints.text = skill.CurrentLevel.ToString();

        // Hides only the plus button here; the locked button is not shown for a skill that just
        // reached max level.
        if (PlayerData.Instance.Skills.UnusedSkillPoints <= 0 || skill.IsMaxLevel()) 
        {
            _infoPlusButton.SetActive(false);
        }

        // Locks are recomputed last, since the new point can push a tier sum past its threshold.
        LockTiers();
    }
}
