/*
 * Tests the behaviour screen opened through OpenNeuralNet. They check which enemy and boss buttons
 * are unlocked or crossed out, and how the details popup lists resistances and attacks. They also
 * check how the popup's toggles write attack-or-avoid and primary-or-secondary choices into
 * PlayerBehaviour and the enemy's path finder weight. Open unlocks the first non-boss enemy in the
 * scene and sets one boss as killed before opening the screen, which the assertions then rely on.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests.Play;

namespace GameTests
{
    public class BehaviourTests
    {
        static UIBehaviourEnemyButton Button(UIBehaviourMod mod, string list, int i)
        {
            // Takes entry i of the named Transform array on the screen and returns its button
            // component.
            return Field<Transform[]>(mod, list)[i].GetComponent<UIBehaviourEnemyButton>();
        }

        static UIBehaviourEnemyDetails Open(InGameUI ui, out UIBehaviourMod mod, out Enemy enemy)
        {
            enemy = Object.FindObjectsOfType<Enemy>().First(e => !e.IsBoss);
            PlayerData.Instance.Stats.UnlockEnemy(enemy.Type);
            // With one boss killed, boss button 0 is crossed out and button 1 shows the next boss.
            PlayerData.Instance.Stats.BossesKilled = 1;
            ui.OpenNeuralNet();
            Host.Frame();
            mod = ui._behaviourObject.GetComponent<UIBehaviourMod>();
            return Field<UIBehaviourEnemyDetails>(mod, "_enemyDetailsPopup");
        }

        static void Choose(UIBehaviourEnemyDetails details, string on, string off)
        {
            // Sets one toggle of the pair on and the other off, in that order.
            Field<Toggle>(details, on).isOn = true;
            Field<Toggle>(details, off).isOn = false;
        }

        [Fact]
        public void BehaviourScreenListsEnemiesAndBossesAndWritesChoicesBack()
        {
            InGameUI ui = Dungeon();
            UIBehaviourEnemyDetails details = Open(ui, out UIBehaviourMod mod, out Enemy enemy);
            PlayerBehaviour behaviour = PlayerData.Instance.Behaviour;
            // Index 1 of BossSeeds is the boss after the one already killed.
            int bossType = PlayerData.Instance.Stats.BossSeeds[1];

            UIBehaviourEnemyButton first = Button(mod, "_enemySelectButtons", 0);
            Assert.True(first.IsUnlocked);
            Assert.Equal(enemy.Name, first.GetIcon().name);
            // The slot after the unlocked enemy stays locked.
            Assert.False(Button(mod, "_enemySelectButtons", 1).IsUnlocked);
            Assert.True(Field<GameObject>(Button(mod, "_bossSelectButtons", 0), "_cross").activeSelf);
            Assert.False(Field<GameObject>(Button(mod, "_bossSelectButtons", 1), "_cross").activeSelf);
            // The icon name is "Demon lord" followed by the seed plus one. For example, seed 2
            // shows "Demon lord 3".
            Assert.Equal("Demon lord " + (bossType + 1), Button(mod, "_bossSelectButtons", 1).GetIcon().name);
            Assert.False(Button(mod, "_bossSelectButtons", 2).IsUnlocked);

            first.GetComponent<Button>().onClick.Invoke();
            Host.Frame();
            Assert.True(details.gameObject.activeSelf);
            Assert.Equal(enemy.Name, Field<Text>(details, "_nameText").text);
            // Each positive resistance is listed in the order Fire, Bio, Occ, Phys, each followed
            // by ", ".
            string res = (enemy.ResFire > 0 ? "Fire, " : "") + (enemy.ResBio > 0 ? "Bio, " : "") + (enemy.ResOccult > 0 ? "Occ, " : "") + (enemy.ResPhysical > 0 ? "Phys, " : "");
            Assert.Equal(res, Field<Text>(details, "_resText").text);
            Assert.EndsWith("Phys, ", Field<Text>(details, "_atkText").text);
            Assert.True(Field<Toggle>(details, "_toggleAttack").isOn);

            Choose(details, "_toggleAvoid", "_toggleAttack");
            // Avoid is stored as -1 and sets the path weight to -100. Attack sets the weight back
            // to 100.
            Assert.Equal(-1f, behaviour.BehaviourValues[enemy.Type]);
            Assert.Equal(-100, enemy._pathFinder.Weight);
            Choose(details, "_toggleAttack", "_toggleAvoid");
            Assert.Equal(100, enemy._pathFinder.Weight);
            Choose(details, "_toggleSecondary", "_togglePrimary");
            Assert.Equal(-1f, behaviour.BehaviourWeapons[enemy.Type]);
            PressChild(details, "Close");
            Assert.False(details.gameObject.activeSelf);

            Button(mod, "_bossSelectButtons", 1).GetComponent<Button>().onClick.Invoke();
            Assert.False(Field<GameObject>(details, "_behaviourContainer").activeSelf);
            Assert.True(Field<Toggle>(details, "_togglePrimary").isOn);
            Assert.False(Field<Toggle>(details, "_toggleSecondary").isOn);
            // Bosses have the behaviour section hidden and start on the primary weapon, which is
            // stored as 1.
            Assert.Equal(1f, behaviour.BehaviourWeaponsBosses[bossType]);
            Choose(details, "_toggleSecondary", "_togglePrimary");
            Assert.Equal(-1f, behaviour.BehaviourWeaponsBosses[bossType]);
            // Boss choices go into BehaviourWeaponsBosses. The normal table keeps the -1 set
            // earlier for enemy.Type and holds 1 for any other type.
            Assert.Equal(bossType == enemy.Type ? -1f : 1f, behaviour.BehaviourWeapons[bossType]);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AfterSatahnTheScreenShowsOnlyTheNewRunsEnemiesAndBosses()
        {
            InGameUI ui = Dungeon();
            Open(ui, out UIBehaviourMod mod, out Enemy enemy);
            // With four bosses killed, the fourth boss button shows its cross.
            PlayerData.Instance.Stats.BossesKilled = 4;
            ui.OpenNeuralNet();
            Assert.True(Field<GameObject>(Button(mod, "_bossSelectButtons", 3), "_cross").activeSelf);
            ui.CloseAll();

            // After SatanKilled and three frames, the screen is reopened and is expected to list
            // the new run's enemies and bosses.
            PlayerData.Instance.SatanKilled();
            Host.Frames(3);
            ui.OpenNeuralNet();
            Assert.Equal(PlayerData.Instance.Stats.UnlockedEnemies.Count > 0, Button(mod, "_enemySelectButtons", 0).IsUnlocked);
            // The slot just past the unlocked count must be locked.
            Assert.False(Button(mod, "_enemySelectButtons", PlayerData.Instance.Stats.UnlockedEnemies.Count).IsUnlocked);
            Assert.False(Field<GameObject>(Button(mod, "_bossSelectButtons", 0), "_cross").activeSelf);
            Assert.Equal("Demon lord " + (PlayerData.Instance.Stats.BossSeeds[0] + 1), Button(mod, "_bossSelectButtons", 0).GetIcon().name);
            Assert.False(Button(mod, "_bossSelectButtons", 1).IsUnlocked);
            // Boss slot 4 shows the locked icon.
            Assert.Equal("Enemy Icons/locked", Button(mod, "_bossSelectButtons", 4).GetIcon().name);
            Assert.Empty(Host.Errors);
        }
    }
}
