/*
 * Tests the ScannerModule that the player uses. One test checks whether an exit at a given
 * distance pulls the destination marker towards it. The other checks how stopping and restarting a
 * scan affects onScanComplete. Both tests create the player and the marker inside Host.Build and
 * call Init only after the marker has been assigned.
 */
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class ScannerTests
    {
        [Theory]
        [InlineData(3f, true)]
        [InlineData(20f, false)]
        public void Job25_PlayerControllerMovesItsMarkerTowardsAnExitItScans(float exitDistance, bool moves)
        {
            TestWorld.Start();
            PlayerController pc = null;
            Host.Build(() =>
            {
                GameObject player = new GameObject("Player");
                player.AddComponent<Rigidbody>();
                pc = player.AddComponent<PlayerController>();
                pc._destinationMarker = new GameObject("Marker").transform;
                GameObject exit = new GameObject("Exit");
                exit.AddComponent<Exit>();
                exit.AddComponent<SphereCollider>().radius = 0.5f;
                // The exit lies straight ahead on z. A scan that finds it should therefore move
                // the marker along z only. The cases expect 3 to be in range and 20 to be out of
                // range.
                exit.transform.position = new Vector3(0f, 0f, exitDistance);
            });
            pc.Init();
            Vector3 start = pc._destinationMarker.position;

            Host.RunFor(1.2f);

            Vector3 marker = pc._destinationMarker.position;
            if (moves)
            {
                Assert.True(marker.z > start.z + 0.5f);
                // x must match the start to three decimals, because the exit has no x offset.
                Assert.Equal(start.x, marker.x, 3);
            }
            else
                Assert.Equal(start, marker);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ScanStoppedMidwayReportsNothingAndARestartReportsOncePerInterval()
        {
            TestWorld.Start();
            PlayerController pc = null;
            Host.Build(() =>
            {
                pc = new GameObject("Player").AddComponent<PlayerController>();
                pc._destinationMarker = new GameObject("Marker").transform;
            });
            pc.Init();
            // The build step adds no ScannerModule, so the module is looked up only after Init has
            // run.
            ScannerModule scanner = pc.GetComponent<ScannerModule>();
            int scans = 0;
            scanner.onScanComplete += objects => scans++;

            Host.RunFor(0.5f);
            scanner.StopScan();
            Host.RunFor(1f);
            // A scan stopped after half a second must report nothing, even after another full
            // second has passed.
            Assert.Equal(0, scans);

            scanner.StartScan();
            Host.RunFor(2.2f);
            // After a restart, 2.2 seconds are expected to give exactly two completions.
            Assert.Equal(2, scans);
        }
    }
}
