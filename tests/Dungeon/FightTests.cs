using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FightTests
    {
        static HashSet<string> Seen = new HashSet<string>();

        static bool Saw(params string[] texts)
        {
            Seen.UnionWith(DungeonWorld.Texts());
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

            DungeonWorld.RunUntil(() => Saw("1 (2-1)", "Miss"), 60f);

            Assert.Contains("1 (2-1)", Seen);
            Assert.Contains("Miss", Seen);
            Assert.True(Ui.Get<float>(e, "_health") < 100f);
            Assert.DoesNotContain("2 (2-0)", Seen);
            Assert.Empty(Host.Errors);
        }
    }
}
