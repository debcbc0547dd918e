using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SkillTests
    {
        [Fact]
        public void Job16_BashImplantGivesASkillButtonWhoseClickAddsTwiceItsLevelAndCoolsDown()
        {
            PlayerData data = DungeonWorld.Start(16);
            DungeonWorld.Dungeon();
            BaseImplant implant = new BaseImplant();
            implant.Init(8, 8);
            implant.AssignProperty(new SkillBash());
            string text = implant.Properties[0].Description;
            int n = int.Parse(text.Substring("Active skill: Bash (".Length).TrimEnd(')'));
            Enemy e = DungeonWorld.OneEnemyNearStart(1);
            Host.Frame();
            Ui.Set(e, "_health", 1000f);
            Ui.Set(e, "_resPhysical", 0f);

            data.Inventory.AddToInventory(implant);
            data.Inventory.EquipImplant(implant, 0);
            UIUseSkillButton button = InGameUI.Instance._useSkillButtons[0];

            Assert.Equal(n, data.Skills.ActiveSkills[0].CurrentLevel);
            Assert.True(button.gameObject.activeSelf);
            Assert.False(InGameUI.Instance._useSkillButtons[1].gameObject.activeSelf);
            button.GetComponent<Button>().onClick.Invoke();
            button.GetComponent<Button>().onClick.Invoke();
            Assert.Equal(1000f - 2 - 2 * n, Ui.Get<float>(e, "_health"));
            Assert.Contains((2 + 2 * n) + " (" + (2 + 2 * n) + "-0)", DungeonWorld.Texts());

            data.Inventory.Unequip(implant);
            Assert.False(button.gameObject.activeSelf);
            Assert.Empty(Host.Errors);
        }
    }
}
