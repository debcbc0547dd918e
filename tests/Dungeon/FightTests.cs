/*
 * These tests check the player's attacks on a dungeon level built from seed 9. Each test places an
 * enemy a few steps from the start and sets its health and resistance through Ui.Set. Combat texts
 * are then collected from the screen across frames. Seen is static and shared by all tests, so
 * each test clears it before running, and Saw adds the active texts to it.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class FightTests
    {
        static HashSet<string> Seen = new HashSet<string>();

        static bool Saw(params string[] texts)
        {
            Seen.UnionWith(DungeonWorld.Texts());
            // With no arguments, Saw only collects the texts and returns true.
            foreach (string t in texts) if (!Seen.Contains(t)) return false;
            return true;
        }

        [Fact]
        public void Job9_PlayerHitsEnemyInReachForDamageLessResistanceOrMisses()
        {
            PlayerData data = DungeonWorld.Start(9);
            DungeonWorld.Dungeon();
            Enemy e = DungeonWorld.OneEnemyNearStart(2);
            Host.Frame();
            Ui.Set(e, "_health", 100f);
            Ui.Set(e, "_resPhysical", 0.5f);
            Seen.Clear();

            // With 0.5 physical resistance the test expects "1 (2-1)" and a miss, and never the "2
            // (2-0)" seen when resistance is 0.
            DungeonWorld.RunUntil(() => Saw("1 (2-1)", "Miss"), 60f);

            Assert.Contains("1 (2-1)", Seen);
            Assert.Contains("Miss", Seen);
            Assert.True(Ui.Get<float>(e, "_health") < 100f);
            Assert.DoesNotContain("2 (2-0)", Seen);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ClosestEnemiesAreOnlyTheLivingOnesThereAre()
        {
            DungeonWorld.Start(9);
            DungeonWorld.Dungeon();
            // The enemies are placed two and three steps away. The nearer one is killed.
            Enemy[] two = DungeonWorld.EnemiesNearStart(2, 3);
            Host.Frame();
            two[0].TakeDamage(new[] { new Damage(Damage.DamageType.PHYSICAL, 1e6f) });

            // Asking for two enemies returns only the one still alive.
            Assert.Equal(new[] { two[1] }, LevelGenerator.Instance.GetClosestEnemy(2));
        }

        [Fact]
        public void DualWieldSwingsRightAndLeftInTurnAtHalfHitChanceAndThreeQuartersDamage()
        {
            PlayerData data = DungeonWorld.Start(9);
            DungeonWorld.Dungeon();
            Shank left = new Shank();
            left.Init(2, 1);
            data.Inventory.AddToInventory(left);
            data.Inventory.EquipLeftHand(left);
            Enemy e = DungeonWorld.OneEnemyNearStart(2);
            Host.Frame();
            Ui.Set(e, "_health", 1000f);
            Ui.Set(e, "_resPhysical", 0f);
            // Which hand swings is read from the player animation that is playing.
            Animation anim = Ui.Get<Animation>(PlayerAnimations.Instance, "_playerAnimator");
            List<string> swings = new List<string>();
            Seen.Clear();

            DungeonWorld.RunUntil(() =>
            {
                Saw();
                string hand = anim.IsPlaying("orc_attack_righthand") ? "R" : anim.IsPlaying("orc_attack_lefthand") ? "L" : null;
                // Only a change of hand is recorded, so a swing that lasts several frames counts
                // once.
                if (hand != null && (swings.Count == 0 || swings[swings.Count - 1] != hand)) swings.Add(hand);
                return swings.Count >= 4;
            }, 60f);

            Assert.Equal(new[] { "R", "L", "R", "L" }, swings);
            // Dual wielding halves the chance to hit.
            Assert.Equal(data.Stats.ToHit / 2f, data.Stats.RealToHit(), 3);
            Assert.Contains("3 (3-0)", Seen);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void WeaponSetMinusOneSwitchesToSidearmsAndHitChanceNeverFallsBelowAThird()
        {
            PlayerData data = DungeonWorld.Start(9);
            DungeonWorld.Dungeon();
            Shank left = new Shank(), sidearm = new Shank();
            left.Init(2, 1);
            sidearm.Init(2, 1);
            data.Inventory.AddToInventory(left);
            data.Inventory.EquipLeftHand(left);
            data.Inventory.AddToInventory(sidearm);
            // The second shank goes into the secondary right-hand slot, which weapon set -1 uses.
            data.Inventory.EquipRightHandSecondary(sidearm);
            Enemy e = DungeonWorld.OneEnemyNearStart(2);
            // The enemy's type is given weapon set -1, and ToHit is pushed far below zero. Hits
            // that still land show that the hit chance has a floor.
            data.Behaviour.BehaviourWeapons[e.Type] = -1;
            data.Stats.ToHit = -5f;
            Host.Frame();
            Ui.Set(e, "_health", 1000f);
            Ui.Set(e, "_resPhysical", 0f);
            Seen.Clear();

            DungeonWorld.RunUntil(() => Saw("2 (2-0)"), 60f);

            Assert.True(data.Inventory.IsUsingSecondaryWeapons);
            Assert.Contains("2 (2-0)", Seen);
            // "2 (2-0)" appears but "3 (3-0)" does not, so the sidearm hits differ from the
            // dual-wield hits.
            Assert.DoesNotContain("3 (3-0)", Seen);
            Assert.Empty(Host.Errors);
        }
    }
}
