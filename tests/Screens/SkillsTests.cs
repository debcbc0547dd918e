/*
 * Opens the skills screen with 30 free points and spends them through the skill buttons and the
 * info panel's plus button, checking tier locks, texts, the level cap and icon colours after each
 * step. Tier state is read as one letter per tier: L when every button is locked, o when none is,
 * and ? when only some are.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class SkillsTests
    {
        [Fact]
        public void SkillsScreenUnlocksTiersAssignsPointsAndStopsAtMaxLevel()
        {
            InGameUI ui = Dungeon();
            PlayerSkills skills = PlayerData.Instance.Skills;
            skills.UnusedSkillPoints = 30;
            ui.OpenSkills();
            Host.Frame();
            UISkillsScreen screen = ui._skillsObject.GetComponent<UISkillsScreen>();
            UISkillButton[][] tiers = Field<GameObject[]>(screen, "_skills").Select(t => t.GetComponentsInChildren<UISkillButton>()).ToArray();
            string Locks() => string.Concat(tiers.Select(t => t.All(b => b.IsLocked) ? "L" : t.Any(b => b.IsLocked) ? "?" : "o"));
            string Text(string field) => Field<Text>(screen, field).text;
            void Assign(int skill, int points)
            {
                tiers.SelectMany(t => t).First(b => b.SkillId == skill).GetComponent<Button>().onClick.Invoke();
                for (int i = 0; i < points; i++) Press(screen, "_infoPlusButton");
            }
            Assert.Equal("oLLL", Locks());

            // Four points show "+10% damage" and leave 30 - 4 = 26; at five points the multiplier
            // is 1.125, so each level adds 2.5%.
            Assign(0, 4);
            Assert.Equal("Increased damage", Text("_infoName"));
            Assert.Equal("Increases all damage done.", Text("_infoDescription"));
            Assert.Equal("+10% damage", Text("_infoSpecs"));
            Assert.Equal("Points: 26", Text("_unusedSkillPointsText"));
            Assert.Equal("oLLL", Locks());
            // The fifth point in skill 0 unlocks the second tier.
            Assign(0, 1);
            Assert.Equal("ooLL", Locks());
            Assert.Equal(1.125f, PlayerData.Instance.Stats.DamageMultiplier, 3);
            Assert.Equal("5", Field<Text>(tiers[0][0], "_skillLevelText").text);
            // Five more points bring skill 0 to its maximum of 10 and leave 20, which hides the
            // plus button and opens the third tier while the fourth stays grey.
            Assign(0, 5);
            Assert.False(Field<GameObject>(screen, "_infoPlusButton").activeSelf);
            Assert.Equal(10, skills.GetSkillById(0).CurrentLevel);
            Assert.Equal(20, skills.UnusedSkillPoints);
            Assert.StartsWith("MAX LEVEL. ", Text("_infoDescription"));
            Assert.Equal("oooL", Locks());
            Assert.Equal(new Color(0.33f, 0.33f, 0.33f, 1f), Field<Image>(tiers[3][0], "_skillIcon").color);

            // The fourth tier stays locked after 19 points in all (10 + 9) and opens with the
            // 20th, which also restores its icon colour.
            Assign(3, 9);
            Assert.Equal("oooL", Locks());
            Assign(6, 1);
            Assert.Equal("oooo", Locks());
            Assert.Equal(1f, Field<Image>(tiers[3][0], "_skillIcon").color.r);
            GameObject popup = Field<GameObject>(screen, "_skillInfoPopup");
            PressChild(popup.transform, "Close");
            Assert.False(popup.activeSelf);
            Assert.Empty(Host.Errors);
        }
    }
}
