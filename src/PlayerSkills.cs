/*
 * Holds the player's passive and active skills plus the point counts that are saved, and picks
 * skills for use. InitSkills builds both skill arrays and one zero per skill in the saved lists;
 * once saved Values are loaded, AssignLoadedSkillPoints copies the saved counts onto skill levels
 * by index. Skill ids are array indexes throughout. Spending a point both levels a skill and
 * enables it for RandomAvailableSkill and BestAvailableSkill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class PlayerSkills
{
    public delegate void SkillPointsChanged(int unusedPoints);
    public SkillPointsChanged ON_SKILLPOINTS_CHANGED;

    private Skill[] _skills;
    private Skill[] _activeSkills;

    [Serializable]
    public class ValuesContainer
    {
        public int UnusedSkillPoints;
        public int SkillsPerLevel = 1;

        public List<int> EnabledSkillIds = new List<int>();
        public List<int> AssignedSkillPoints = new List<int>();
        public List<int> AssignedActiveSkillPoints = new List<int>();
    }
    private ValuesContainer _values = new ValuesContainer();
    public Skill[] Skills
    {
        get
        {
            return _skills;
        }
    }
    public Skill[] ActiveSkills
    {
        get
        {
            return _activeSkills;
        }
    }
    public ValuesContainer Values
    {
        get
        {
            return _values;
        }
        set
        {
            _values = value;
        }
    }

    /// <summary>
    /// Appends zeros rather than resetting the lists, so the counts line up with the skills only
    /// when the lists start empty.
    /// </summary>
    public void InitSkills()
    {
        _skills = Skill.InitSkills();
        _activeSkills = Skill.InitActiveSkills();

        foreach (Skill s in _skills)
        {
            _values.AssignedSkillPoints.Add(0);
        }

        foreach (Skill s in _activeSkills)
        {
            _values.AssignedActiveSkillPoints.Add(0);
        }
    }

    /// <summary>
    /// Saved counts are matched by position, so the saved list must not be longer than _skills.
    /// </summary>
    public void AssignLoadedSkillPoints()
    {
        for (int i = 0; i < _values.AssignedSkillPoints.Count; i++)
        {
            _skills[i].CurrentLevel = _values.AssignedSkillPoints[i];
        }
    }

    public Skill GetSkillById(int id)
    {
        return _skills[id];
    }

    public Skill[] EnabledSkills()
    {
        List<Skill> _list = new List<Skill>();
        foreach (int skillId in _values.EnabledSkillIds)
        {
            _list.Add(_skills[skillId]);
        }
        return _list.ToArray();
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so any index from 0 to Count-1 can come out;
    /// a new default attack is returned when no enabled skill can be used.
    /// </summary>
    public Skill RandomAvailableSkill()
    {
        List<Skill> _list = new List<Skill>();
        foreach (Skill s in EnabledSkills())
        {
            if (s.CanUseSkill())
            {
                _list.Add(s);
            }
        }

        if (_list.Count > 0)
        {
            return _list[UnityEngine.Random.Range(0, _list.Count)];
        }

        return Skill.InitDefaultAttack();
    }

    /// <summary>
    /// Picks the usable enabled skill with the longest CooldownTime, considering only those longer
    /// than the default attack's, and keeps the earlier skill on ties. Example: a default of 1 and
    /// usable skills with 2 and 5 returns the one with 5.
    /// </summary>
    public Skill BestAvailableSkill()
    {
        List<Skill> _list = new List<Skill>();
        foreach (Skill s in EnabledSkills())
        {
            if(s.CanUseSkill())
            {
                _list.Add(s);
            }
        }

        Skill defAttack = Skill.InitDefaultAttack();
        foreach (Skill skill in _list)
        {
            if (skill.CooldownTime > defAttack.CooldownTime)
            {
                defAttack = skill;
            }
        }

        return defAttack;
    }

    /// <summary>
    /// Does nothing at max level or with no unused points. Otherwise it levels the skill, records
    /// it in the saved counts, spends a point through the property so listeners get the new total,
    /// and enables the skill on its first point.
    /// </summary>
    public void AssignSkillPoint(int skillId)
    {
        if (!_skills[skillId].IsMaxLevel() && _values.UnusedSkillPoints > 0)
        {
            _skills[skillId].CurrentLevel++;

            Analytics.CustomEvent("Point assigned to skill", new Dictionary<string, object>
            {
                {"skill ID", skillId },
            });

            _values.AssignedSkillPoints[skillId]++;
            UnusedSkillPoints--;

            if (!_values.EnabledSkillIds.Contains(skillId))
            {
                _values.EnabledSkillIds.Add(skillId);
            }

            if (ON_SKILLPOINTS_CHANGED != null) ON_SKILLPOINTS_CHANGED(0);
        }
    }

    /// <summary>
    /// Skill levels and saved counts return to zero, unused points are set to the player's current
    /// level, and the game is saved.
    /// </summary>
    public void ResetPoints()
    {
        Analytics.CustomEvent("Skill reset");

        foreach (Skill skill in _skills)
        {
            skill.CurrentLevel = 0;
        }

        for (int i = 0; i < _values.AssignedSkillPoints.Count; i++)
        {
            _values.AssignedSkillPoints[i] = 0;
        }

        UnusedSkillPoints = PlayerData.Instance.Stats.CurrentLevel;

        PlayerData.Instance.OnDoSave();
    }
    /// <summary>
    /// Active skill points are not drawn from UnusedSkillPoints; the only check is the max-level
    /// test before adding.
    /// </summary>
    public void AssignActiveSkillPoints(int skillId, int points)
    {
        if (!_activeSkills[skillId].IsMaxLevel())
        {
            _activeSkills[skillId].CurrentLevel += points;

            if (ON_SKILLPOINTS_CHANGED != null) ON_SKILLPOINTS_CHANGED(0);
        }
    }
    public void RemoveActiveSkillPoints(int skillId, int points)
    {
        _activeSkills[skillId].CurrentLevel -= points;

        if (ON_SKILLPOINTS_CHANGED != null) ON_SKILLPOINTS_CHANGED(0);
    }


    /// <summary>
    /// Reads the live skill level rather than the saved list; an index at or past the end gives 0.
    /// </summary>
    public int GetAssignedSkillPoints(int i)
    {
        if (i < _skills.Length)
        {
            return _skills[i].CurrentLevel;
        }
        return 0;
    }

    public string GetSkillName(int i)
    {
        return _skills[i].SkillName;
    }

    public Skill GetSkill(int i)
    {
        if (i < _skills.Length)
        {
            return _skills[i];
        }
        return null;
    }

    /// <summary>
    /// Adds SkillsPerLevel points, 1 by default, through the property so listeners are told.
    /// </summary>
    public void OnLevelUp()
    {
        UnusedSkillPoints += _values.SkillsPerLevel;
    }

    public Skill DefaultAttack()
    {
        return new DefaultAttack();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            UnusedSkillPoints += 99;
        }
    }


    public int UnusedSkillPoints
    {
        get
        {
            return _values.UnusedSkillPoints;
        }
        set
        {
            _values.UnusedSkillPoints = value;
            if (ON_SKILLPOINTS_CHANGED != null) ON_SKILLPOINTS_CHANGED(_values.UnusedSkillPoints);
        }
    }
}
