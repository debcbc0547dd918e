/*
 * These tests follow a character from one dungeon level to the next up to a boss fight, using
 * fixed seeds and stats set directly on PlayerData. NextLevel reports the goal reached and waits
 * for the next level to be built. KillTheOnlyEnemy requires exactly one enemy, in LevelGenerator's
 * list and in the scene, then gives it overwhelming damage and waits for the level that follows.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class BossTests
    {
        static void NextLevel()
        {
            global::Game.Instance.PlayerReachedGoal();
            Host.Frame();
            DungeonWorld.Dungeon();
        }

        static Enemy KillTheOnlyEnemy()
        {
            // A boss level is expected to hold only the boss.
            Assert.Single(LevelGenerator.Instance.Enemies);
            Assert.Single(Object.FindObjectsOfType<Enemy>());
            Enemy boss = LevelGenerator.Instance.Enemies[0];
            Host.Frame();
            // 1e6 damage kills the boss in one hit.
            boss.TakeDamage(new[] { new Damage(Damage.DamageType.PHYSICAL, 1e6f) });
            Host.Frame();
            // The kill is expected to load a new level, and the method waits for that.
            DungeonWorld.Dungeon();
            return boss;
        }

        [Fact]
        public void Job22_FightBossAtLevel13BuildsABossLevelAndTheKillResetsTheDungeon()
        {
            PlayerData data = DungeonWorld.Start(22);
            DungeonWorld.Dungeon();
            DungeonWorld.ClearEnemies();
            GameObject fight = InGameUI.Instance._fightBossButton;
            // Starting at level 11, the first NextLevel reaches 12 with the button still hidden,
            // and the second reaches 13, where it appears.
            data.Stats.DungeonLevel = 11;
            NextLevel();
            Assert.False(fight.activeSelf);
            DungeonWorld.ClearEnemies();
            NextLevel();
            Assert.Equal(13, data.Stats.DungeonLevel);
            Assert.True(fight.activeSelf);

            // Invoking the button's onClick works like a click.
            fight.GetComponent<Button>().onClick.Invoke();
            Host.Frame();
            DungeonWorld.Dungeon();
            Enemy boss = KillTheOnlyEnemy();

            Assert.True(boss.IsBoss);
            // As the first boss, it uses BossSeeds[0].
            Assert.Equal(data.Stats.BossSeeds[0], boss.Type);
            Assert.Equal(1, data.Stats.BossesKilled);
            // The kill sends the dungeon back to level 1 and locks the boss again.
            Assert.Equal(1, data.Stats.DungeonLevel);
            Assert.False(data.Stats.BossUnlocked);
            Assert.False(fight.activeSelf);
            Assert.DoesNotContain(LevelGenerator.Instance.Enemies, e => e.IsBoss);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void SatahnTheFifthBossRaisesDifficultyClearsBossesAndRerollsSeeds()
        {
            PlayerData data = DungeonWorld.Start(22);
            // Four earlier kills make this the fifth boss.
            data.Stats.BossesKilled = 4;
            // ToArray copies the seeds, so the comparison below sees the old values even if the
            // list is changed in place.
            int[] monsters = data.Stats.MonsterSeeds.ToArray();
            DungeonWorld.Dungeon();
            DungeonWorld.ClearEnemies();
            // This sets the flag the fight button would set, so the next level is a boss level.
            data.AboutToFightBoss = true;
            NextLevel();
            Enemy satahn = KillTheOnlyEnemy();

            // Type 9 is the boss expected after four kills.
            Assert.Equal(9, satahn.Type);
            Assert.Equal(1, data.Stats.DifficultyLevel);
            Assert.Equal(0, data.Stats.BossesKilled);
            Assert.Equal(1, data.Stats.DungeonLevel);
            Assert.NotEqual(monsters, data.Stats.MonsterSeeds);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OnABossLevelThePlayerMeetsTheBoss()
        {
            PlayerData data = DungeonWorld.Start(102);
            data.AboutToFightBoss = true;
            DungeonWorld.Dungeon();

            // RunUntil closes any dialogs and stops once the player has lost health, which means
            // the boss reached the player.
            DungeonWorld.RunUntil(() => data.Stats.CurrentHealth < data.Stats.RealMaxHealth, 150f);

            Assert.True(data.Stats.CurrentHealth < data.Stats.RealMaxHealth);
            Assert.Empty(Host.Errors);
        }
    }
}
