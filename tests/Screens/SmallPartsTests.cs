/*
 * Builds a bare scene by hand from empty RectTransform objects and checks several small components
 * in turn: the hatch trigger, torch flicker rates, fitting a panel to its children, the cutscene
 * movers, the scale ping-pong, camera visibility, a real-time wait while time is paused, and which
 * objects survive a scene load. The fixed random seed makes the torch rates repeatable so the two
 * can be compared.
 */
using System.Collections;
using Example;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class SmallPartsTests
    {
        /// <summary>
        /// Every node gets a RectTransform, so one helper serves both the world objects and the UI
        /// rows that the fitter measures.
        /// </summary>
        static GameObject Node(string name, Vector3 position)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.position = position;
            return go;
        }

        [Fact]
        public void SmallPartsKeepOpenLightMoveFitSeeAndWait()
        {
            TestWorld.Start();
            Random.InitState(26);
            GameObject kept = null, gone = null, hatch = null, player = null, enemy = null, orc = null, demon = null, jumper = null, pinger = null, panel = null;
            DecoTorch[] torches = new DecoTorch[2];
            Host.Build(() =>
            {
                kept = Node("Kept", Vector3.zero);
                kept.AddComponent<DontDestroyOnLoad>();
                gone = Node("Gone", Vector3.zero);
                // The hatch prefab sits at x = 10 beside an untagged enemy body, which must not
                // open it; only the body tagged "Player Collider" does, once it moves to that spot
                // below.
                hatch = Object.Instantiate(Resources.Load<GameObject>("Environment/hatch"), new Vector3(10f, 0f, 0f), Quaternion.identity);
                enemy = Node("Enemy", new Vector3(10f, 0f, 0f));
                enemy.AddComponent<SphereCollider>().radius = 0.4f;
                enemy.AddComponent<Rigidbody>();
                player = Node("Player", new Vector3(20f, 0f, 0f));
                player.tag = "Player Collider";
                player.AddComponent<SphereCollider>().radius = 0.4f;
                player.AddComponent<Rigidbody>();
                for (int i = 0; i < torches.Length; i++)
                {
                    torches[i] = Node("Torch", Vector3.zero).AddComponent<DecoTorch>();
                    Ui.Set(torches[i], "_particles", torches[i].gameObject.AddComponent<ParticleSystem>());
                }
                orc = Node("Orc", new Vector3(5f, 0f, 0f));
                Node("Move In", Vector3.zero).AddComponent<CutsceneMoveIn>()._target = orc;
                demon = Node("Demon", new Vector3(2f, 1f, 0f));
                Node("Move Out", Vector3.zero).AddComponent<CutsceneMoveOut>()._target = demon;
                jumper = Node("Jumper", Vector3.zero);
                Node("Jump", Vector3.zero).AddComponent<CutsceneJumpLoop>()._target = jumper;
                pinger = Node("Pinger", Vector3.zero);
                Ui.Set(pinger.AddComponent<ScalePingPong>(), "_scaleBy", 2f);
                panel = Node("Panel", Vector3.zero);
                // The rows are 40 and 60 high and each holds a 20-high text; the panel is expected
                // to be 40 + 60 = 100 high and 0 wide, so the nested texts add nothing.
                foreach (float height in new[] { 40f, 60f })
                {
                    GameObject row = Node("Row", Vector3.zero);
                    row.transform.SetParent(panel.transform, false);
                    ((RectTransform)row.transform).sizeDelta = new Vector2(80f, height);
                    GameObject text = Node("Text", Vector3.zero);
                    text.transform.SetParent(row.transform, false);
                    ((RectTransform)text.transform).sizeDelta = new Vector2(80f, 20f);
                }
                panel.AddComponent<UIFitToChildren>();
            });
            Host.Frame();
            Animation open = hatch.GetComponent<Animation>();
            Assert.False(open.isPlaying);
            player.transform.position = new Vector3(10f, 0f, 0.5f);
            Host.Frame();
            Assert.True(open.isPlaying);

            float rate0 = torches[0].GetComponent<ParticleSystem>().emission.rate.constantMax, rate1 = torches[1].GetComponent<ParticleSystem>().emission.rate.constantMax;
            Assert.InRange(rate0, 2f, 8f);
            Assert.InRange(rate1, 2f, 8f);
            Assert.NotEqual(rate0, rate1);
            Assert.Equal(new Vector2(0f, 100f), ((RectTransform)panel.transform).sizeDelta);
            Assert.True(jumper.transform.position.y > 0.05f);
            Host.Frame();
            Assert.Equal(2f, pinger.transform.localScale.x, 2);
            Host.RunFor(1.3f);
            // Over 1.3 seconds the orc goes from x = 5 to -1 and the demon from x = 2 to -4, so
            // each moves 6 units left.
            Assert.Equal(new Vector3(-1f, 0f, 0f), orc.transform.position);
            Assert.Equal(new Vector3(-4f, 1f, 0f), demon.transform.position);

            Camera camera = Node("Camera", Vector3.zero).AddComponent<Camera>();
            MeshRenderer cube = Node("Cube", new Vector3(0f, 0f, 5f)).AddComponent<MeshRenderer>();
            // A default camera at the origin looks along +z, so a cube at z = 5 is in view and one
            // at z = -5 is behind it.
            Assert.True(cube.IsVisibleFrom(camera));
            cube.transform.position = new Vector3(0f, 0f, -5f);
            Assert.False(cube.IsVisibleFrom(camera));

            bool waited = false;
            IEnumerator Wait()
            {
                yield return CoroutineUtil.WaitForRealSeconds(0.5f);
                waited = true;
            }
            // With the time scale at 0, scaled waits never end; the half-second real-time wait
            // must still finish, after the 9th frame but by the 11th.
            Time.timeScale = 0f;
            kept.AddComponent<Detectable>().StartCoroutine(Wait());
            Host.Frames(9);
            Assert.False(waited);
            Host.Frames(2);
            Assert.True(waited);

            Host.RegisterScene("Elsewhere", () => { });
            Host.LoadScene("Elsewhere");
            // Unity's bool conversion is false for a destroyed object, so these checks show that
            // only the node with DontDestroyOnLoad survives the load.
            Assert.True(kept);
            Assert.False(gone);
            Assert.Empty(Host.Errors);
        }
    }
}
