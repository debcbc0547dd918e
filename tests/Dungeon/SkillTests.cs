/*
 * Tests active skills granted by implants and their timed effects. They cover Bash and Smash
 * damage through the skill buttons, two timed buffs wearing off, First Aid healing, and Intimidate
 * holding enemies. Most tests place enemies at chosen distances from the start and then use the
 * Implant helper, which equips a skill implant in slot 0 so the first skill button appears.
 * Several tests index data.Skills.ActiveSkills directly, and those indices must keep matching the
 * skills they expect.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class SkillTests
    {
        [Fact]
        public void Job16_BashImplantGivesASkillButtonWhoseClickAddsTwiceItsLevelAndCoolsDown()
        {
            PlayerData data = DungeonWorld.Start(16);
            DungeonWorld.Dungeon();
            Enemy e = DungeonWorld.OneEnemyNearStart(1);
            Host.Frame();
            Ui.Set(e, "_health", 1000f);
            Ui.Set(e, "_resPhysical", 0f);

            BaseImplant implant = Implant(data, new SkillBash(), 8);
            string text = implant.Properties[0].Description;
            // The expected skill level is read back from the property text. For example, "Active
            // skill: Bash (3)" gives n = 3.
            int n = int.Parse(text.Substring("Active skill: Bash (".Length).TrimEnd(')'));
            UIUseSkillButton button = InGameUI.Instance._useSkillButtons[0];

            Assert.Equal(n, data.Skills.ActiveSkills[0].CurrentLevel);
            Assert.True(button.gameObject.activeSelf);
            Assert.False(InGameUI.Instance._useSkillButtons[1].gameObject.activeSelf);
            // Two clicks land only one hit because the second click falls within the cooldown.
            // With n = 3, health ends at 1000 - 2 - 6 = 992 and the text shows "8 (8-0)".
            button.GetComponent<Button>().onClick.Invoke();
            button.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(1000f - 2 - 2 * n, Ui.Get<float>(e, "_health"));
            Assert.Contains((2 + 2 * n) + " (" + (2 + 2 * n) + "-0)", DungeonWorld.Texts());

            // Unequipping the implant must hide its button again.
            data.Inventory.Unequip(implant);
            Assert.False(button.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }

        /// <summary>An implant of the given grade with the one skill property, put in the first implant slot.</summary>
        static BaseImplant Implant(PlayerData data, ItemProperty skill, int grade)
        {
            BaseImplant implant = new BaseImplant();
            implant.Init(grade, grade);
            implant.AssignProperty(skill);
            data.Inventory.AddToInventory(implant);
            // Slot 0 is used because the tests click _useSkillButtons[0].
            data.Inventory.EquipImplant(implant, 0);
            return implant;
        }

        [Fact]
        public void SmashAtLevelOneDealsEachEnemyInReachAQuarterMoreDamage()
        {
            PlayerData data = DungeonWorld.Start(16);
            DungeonWorld.Dungeon();
            Enemy[] enemies = DungeonWorld.EnemiesNearStart(1, 2);
            Host.Frame();
            foreach (Enemy e in enemies) { Ui.Set(e, "_health", 1000f); Ui.Set(e, "_resPhysical", 0f); }
            Implant(data, new SkillSmash(), 1);
            // The baseline is the sum of every damage entry, taken before the skill fires.
            float normal = data.Stats.RealDamage().Sum(d => d.Value);

            InGameUI.Instance._useSkillButtons[0].GetComponent<Button>().onClick.Invoke();

            // The button clicked is slot 0, but the skill levelled is ActiveSkills[1].
            Assert.Equal(1, data.Skills.ActiveSkills[1].CurrentLevel);
            // Each enemy, at distances 1 and 2, must lose 1.25 times the baseline. For example, a
            // baseline of 4 leaves 995 health.
            Assert.All(enemies, e => Assert.Equal(1000f - 1.25f * normal, Ui.Get<float>(e, "_health"), 3));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void BlindingRageAtLevelOneAddsHalfToDamageUntilItTimesOut()
        {
            PlayerData data = DungeonWorld.Start(16);
            DungeonWorld.Dungeon();
            DungeonWorld.ClearEnemies();
            Implant(data, new SkillRage(), 1);
            float damage = data.Stats.DamageMultiplier;

            InGameUI.Instance._useSkillButtons[0].GetComponent<Button>().onClick.Invoke();

            // At level one the multiplier rises by 0.5. It must be back at the start value after
            // 10.5 seconds.
            Assert.Equal(damage + 0.5f, data.Stats.DamageMultiplier);
            DungeonWorld.Run(10.5f);
            Assert.Equal(damage, data.Stats.DamageMultiplier);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void RageAndRockHardWearOffAfterTenSecondsAndFirstAidHealsLevelTimesFifteenPercent()
        {
            PlayerData data = DungeonWorld.Start(16);
            DungeonWorld.Dungeon();
            DungeonWorld.ClearEnemies();
            Skill[] skills = data.Skills.ActiveSkills;
            PlayerStats s = data.Stats;
            // Here the levels are set directly without implants, and the skills fire through
            // UseSkill.
            skills[2].CurrentLevel = 4;
            skills[3].CurrentLevel = 4;
            skills[5].CurrentLevel = 2;
            float damage = s.DamageMultiplier, speed = s.IncreasedAttackSpeed, armor = s.Armor;

            Assert.True(skills[2].UseSkill(s.RealDamage()));
            skills[3].UseSkill(s.RealDamage());
            // At level 4 the two buffs together add 2 to the damage multiplier, 2 to attack speed
            // and 0.3 to armor.
            Assert.Equal(damage + 2, s.DamageMultiplier);
            Assert.Equal(speed + 2, s.IncreasedAttackSpeed);
            Assert.Equal(armor + 0.3f, s.Armor, 4);
            // The buff is still active at 9.5 seconds and gone by 10.5 seconds, so the duration
            // must fall between the two.
            DungeonWorld.Run(9.5f);
            Assert.Equal(damage + 2, s.DamageMultiplier);
            DungeonWorld.Run(1f);
            Assert.Equal(damage, s.DamageMultiplier);
            Assert.Equal(speed, s.IncreasedAttackSpeed);
            Assert.Equal(armor, s.Armor, 4);

            s.CurrentHealth = 10;
            Assert.True(skills[5].UseSkill(s.RealDamage()));
            // Level 2 heals 2 × 15% = 30% of maximum health. With a maximum of 100, health goes
            // from 10 to 40.
            Assert.Equal(10 + 0.3f * s.RealMaxHealth, s.CurrentHealth, 3);
            // A second use straight away must be refused.
            Assert.False(skills[5].UseSkill(s.RealDamage()));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void IntimidateHoldsTheThreeNearestEnemiesWithinFive()
        {
            PlayerData data = DungeonWorld.Start(16);
            DungeonWorld.Dungeon();
            // The enemies stand at distances 1, 2, 2, 3 and 9. The one at 3 is within five but is
            // the fourth nearest, so it checks the limit of three. The one at 9 checks the reach.
            Enemy[] enemies = DungeonWorld.EnemiesNearStart(1, 2, 2, 3, 9);
            Host.Frame();
            Skill intimidate = data.Skills.ActiveSkills[4];
            intimidate.CurrentLevel = 1;

            Assert.True(intimidate.UseSkill(data.Stats.RealDamage()));

            Assert.Equal(new[] { true, true, true, false, false }, enemies.Select(e => e._pathFinder.IsPaused));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnIntimidatedEnemyChasesAgainAfterTheHold()
        {
            PlayerData data = DungeonWorld.Start(20);
            DungeonWorld.Dungeon();
            Enemy[] enemies = DungeonWorld.EnemiesNearStart(1, 5);
            Host.Frame();
            foreach (Enemy e in enemies) { Ui.Set(e, "_health", 1e6f); Ui.Set(e, "_resPhysical", 1f); }
            foreach (string f in new[] { "_occultDamage", "_bioDamage", "_fireDamage", "_physicalDamage" }) Ui.Set(enemies[0], f, 0f);
            // The test waits up to five seconds for the second enemy to start moving before
            // Intimidate is used.
            DungeonWorld.RunUntil(() => enemies[1]._pathFinder.IsMoving, 5f);
            Skill intimidate = data.Skills.ActiveSkills[4];
            intimidate.CurrentLevel = 1;
            Assert.True(intimidate.UseSkill(data.Stats.RealDamage()));
            float health = data.Stats.CurrentHealth;

            // A health loss within ten seconds shows that an enemy resumed its chase after the
            // hold.
            DungeonWorld.RunUntil(() => data.Stats.CurrentHealth < health, 10f);

            Assert.True(data.Stats.CurrentHealth < health);
            Assert.Empty(Host.Errors);
        }
    }
}
