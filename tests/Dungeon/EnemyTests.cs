/*
 * These tests cover enemy behaviour on the dungeon level built from seed 10. Each test uses
 * DungeonWorld.EnemiesNearStart to put an enemy a set number of steps from the player. Private
 * fields of the enemy are written through Ui.Set, to keep it alive or to fix its damage. RunUntil
 * then runs frames while the test watches the player's health or the texts on screen.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class EnemyTests
    {
        [Fact]
        public void Job10_EnemyChasesAndHitsOnItsTimerWithScaledDamageAndDeathGivesExperience()
        {
            PlayerData data = DungeonWorld.Start(10);
            // These settings are meant to scale the enemy's damage. The expected hit below is five
            // times the summed damage types of the prefab at MonsterSeeds[1], so a prefab total of
            // 2 gives 10 per hit.
            data.Stats.BossesKilled = 1;
            data.Stats.DifficultyLevel = 1;
            DungeonWorld.Dungeon();
            Enemy e = DungeonWorld.OneEnemyNearStart(3);
            Enemy prefab = ((GameObject)Resources.Load("Enemies/" + data.Stats.MonsterSeeds[1])).GetComponent<Enemy>();
            float hit = 5 * (prefab.PhysicalDamage + prefab.FireDamage + prefab.OccultDamage + prefab.BioDamage);
            Host.Frame();
            // 1000 health keeps the enemy alive through the player's own attacks while hits are
            // counted.
            Ui.Set(e, "_health", 1000f);

            List<float> times = new List<float>();
            float health = data.Stats.CurrentHealth;
            DungeonWorld.RunUntil(() =>
            {
                // Every drop in health must equal one scaled hit to three decimals. The time of
                // each drop is recorded until there are three.
                if (data.Stats.CurrentHealth < health) { Assert.Equal(health - hit, data.Stats.CurrentHealth, 3); times.Add(Time.time); }
                health = data.Stats.CurrentHealth;
                return times.Count == 3;
            }, 30f);

            Assert.Same(GameObject.FindGameObjectWithTag("Enemy AStar").GetComponent<AStar>(), e._pathFinder.AStarObject);
            Assert.Equal(3, times.Count);
            // The second and third hits are two seconds apart, which is the enemy's attack timer.
            Assert.Equal(2f, times[2] - times[1], 1);

            int kills = data.Stats.MonstersKilled, level = data.Stats.CurrentLevel;
            // 5000 damage kills the enemy. Health is read again afterwards to show that nothing
            // hits the player during the five seconds that follow.
            e.TakeDamage(new[] { new Damage(Damage.DamageType.PHYSICAL, 5000f) });
            health = data.Stats.CurrentHealth;
            DungeonWorld.Run(5f);

            Assert.Equal(kills + 1, data.Stats.MonstersKilled);
            // One kill gives one level, and total experience reaches 50.
            Assert.Equal(level + 1, data.Stats.CurrentLevel);
            Assert.Equal(50, data.Stats.Values.TotalExperience);
            Assert.Equal(health, data.Stats.CurrentHealth);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ChasingEnemyMarksOnlyTheCellItStandsOnOnTheEnemyMap()
        {
            DungeonWorld.Start(10);
            DungeonWorld.Dungeon();
            Enemy e = DungeonWorld.OneEnemyNearStart(5);
            int steps = 0;
            e._pathFinder.ON_MOVE_COMPLETE += () => steps++;

            // The test waits until the enemy has finished one step and has started the next.
            DungeonWorld.RunUntil(() => steps >= 1 && e._pathFinder.IsMoving, 10f);

            IntVector2 c = e._pathFinder.CurrentPosition;
            // The enemy map is Width+2 by Height+2. It must hold 10 at the enemy's cell and 0 at
            // every other cell.
            for (int x = 0; x < LevelGenerator.Instance.Width + 2; x++)
                for (int y = 0; y < LevelGenerator.Instance.Height + 2; y++)
                    Assert.Equal(x == c.x && y == c.y ? 10 : 0, DynamicMap.Instance.GetEnemyCost(x, y));
        }

        [Fact]
        public void EnemyHitsAreResistedBlockedByArmourThornedBackAndSilencedByIntimidate()
        {
            PlayerData data = DungeonWorld.Start(10);
            DungeonWorld.Dungeon();
            Buckler shield = new Buckler();
            shield.Init(1, 1);
            // The buckler's private armour value is set to 1.
            Ui.Set(shield.BaseDefense, "_armorValue", 1f);
            data.Inventory.AddToInventory(shield);
            data.Inventory.EquipLeftHand(shield);
            PlayerStats s = data.Stats;
            s.Armor = 0f;
            s.ResistancePhysical = 0.5f;
            s.ThornsDamage = 0.25f;
            Enemy e = DungeonWorld.OneEnemyNearStart(1);
            Host.Frame();
            Ui.Set(e, "_health", 1000f);
            Ui.Set(e, "_resPhysical", 0.5f);
            foreach (string f in new[] { "_occultDamage", "_bioDamage", "_fireDamage" }) Ui.Set(e, f, 0f);
            // The enemy deals only 8 physical damage.
            Ui.Set(e, "_physicalDamage", 8f);
            HashSet<string> seen = new HashSet<string>();
            float health = s.CurrentHealth;

            DungeonWorld.RunUntil(() => s.CurrentHealth < health, 10f);
            // This matches 8 physical damage halved by the player's 0.5 resistance: 8 × 0.5 = 4.
            Assert.Equal(health - 4f, s.CurrentHealth, 3);
            DungeonWorld.RunUntil(() => { seen.UnionWith(DungeonWorld.Texts()); return seen.Contains("2 (2-0)"); }, 1f);
            Assert.Contains("2 (2-0)", seen);

            // When Armor is above MaxArmor, the hit is blocked and costs no health.
            s.MaxArmor = 1f;
            s.Armor = 1.5f;
            health = s.CurrentHealth;
            seen.Clear();
            DungeonWorld.RunUntil(() => { seen.UnionWith(DungeonWorld.Texts()); return seen.Contains("Armor block"); }, 3f);
            Assert.Contains("Armor block", seen);
            Assert.Equal(health, s.CurrentHealth);

            s.Armor = 0f;
            // Intimidate is ActiveSkills[4] at level 9. It must take effect on use.
            Skill intimidate = data.Skills.ActiveSkills[4];
            intimidate.CurrentLevel = 9;
            Assert.True(intimidate.UseSkill(s.RealDamage()));
            health = s.CurrentHealth;
            // For 3.5 s after intimidate, the enemy does no damage. Then its hits of 4 come back.
            DungeonWorld.Run(3.5f);
            Assert.Equal(health, s.CurrentHealth);
            DungeonWorld.RunUntil(() => s.CurrentHealth < health, 3f);
            Assert.Equal(health - 4f, s.CurrentHealth, 3);

            // 1000 thorns sends enough damage back at the enemy to kill it from its own attack.
            s.ThornsDamage = 1000f;
            DungeonWorld.RunUntil(() => e.IsDead, 3f);
            // The death animation name is built from the enemy type.
            Assert.True(Ui.Get<Animation>(e.GetComponent<EnemyAnimations>(), "_animator").IsPlaying("enemy" + e.Type + "_die"));
            Assert.Empty(Host.Errors);
        }
    }
}
