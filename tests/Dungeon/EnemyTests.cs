using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EnemyTests
    {
        [Fact]
        public void Job10_EnemyChasesAndHitsOnItsTimerWithScaledDamageAndDeathGivesExperience()
        {
            PlayerData data = DungeonWorld.Start(10);
            data.Stats.BossesKilled = 1;
            data.Stats.DifficultyLevel = 1;
            DungeonWorld.Dungeon();
            Enemy e = DungeonWorld.OneEnemyNearStart(3);
            Enemy prefab = ((GameObject)Resources.Load("Enemies/" + data.Stats.MonsterSeeds[1])).GetComponent<Enemy>();
            float hit = 5 * (prefab.PhysicalDamage + prefab.FireDamage + prefab.OccultDamage + prefab.BioDamage);
            Host.Frame();
            Ui.Set(e, "_health", 1000f);

            List<float> times = new List<float>();
            float health = data.Stats.CurrentHealth;
            DungeonWorld.RunUntil(() =>
            {
                if (data.Stats.CurrentHealth < health) { Assert.Equal(health - hit, data.Stats.CurrentHealth, 3); times.Add(Time.time); }
                health = data.Stats.CurrentHealth;
                return times.Count == 3;
            }, 30f);

            Assert.Same(GameObject.FindGameObjectWithTag("Enemy AStar").GetComponent<AStar>(), e._pathFinder.AStarObject);
            Assert.Equal(3, times.Count);
            Assert.Equal(2f, times[2] - times[1], 1);

            int kills = data.Stats.MonstersKilled, level = data.Stats.CurrentLevel;
            e.TakeDamage(new[] { new Damage(Damage.DamageType.PHYSICAL, 5000f) });
            health = data.Stats.CurrentHealth;
            DungeonWorld.Run(5f);

            Assert.Equal(kills + 1, data.Stats.MonstersKilled);
            Assert.Equal(level + 1, data.Stats.CurrentLevel);
            Assert.Equal(50, data.Stats.Values.TotalExperience);
            Assert.Equal(health, data.Stats.CurrentHealth);
            Assert.Empty(Host.Errors);
        }
    }
}
