/*
 * Tests the opening cutscene. On a first launch, each subtitle is typed in before the next button
 * shows, then the game moves through After Cutscene to Start. A second launch with the same data
 * goes straight to Start, and Escape skips the cutscene.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class IntroTests
    {
        [Fact]
        public void FirstLaunchTypesEachSubtitleThenFadesToStart()
        {
            // The returned data folder is passed back to TestWorld.Start at the end, so the second
            // launch sees what this run saved.
            string data = TestWorld.Start();
            Host.LoadScene("Show First Cutscene");
            Host.Frame();
            Assert.Equal("Cutscene0", Host.ActiveScene);
            CutsceneHandler handler = Object.FindObjectOfType<CutsceneHandler>();
            Text subtitles = Ui.Get<Text>(handler, "_subtitlesText");
            foreach (string subtitle in Scenes.Subtitles)
            {
                Host.Frame();
                // This waits at most 100 frames per subtitle. On each frame the shown text must be
                // a prefix of the subtitle, which is how the typing effect is checked, until the
                // next button appears.
                for (int i = 0; i < 100 && !Scenes.CutsceneNext.gameObject.activeSelf; i++)
                {
                    Assert.True(subtitle.StartsWith(subtitles.text) && subtitles.text.Length <= subtitle.Length);
                    Host.Frame();
                }
                Assert.Equal(subtitle, subtitles.text);
                Scenes.CutsceneNext.onClick.Invoke();
            }
            AudioSource voice = handler.GetComponent<AudioSource>();
            Host.Frames(10);
            Assert.Equal("Cutscene0", Host.ActiveScene);
            // Ten frames after the last subtitle the scene has not changed, and the voice volume
            // lies strictly between near-silent and full, so a fade is under way.
            Assert.InRange(voice.volume, 0.01f, 0.99f);
            Host.Frames(15);
            Assert.Equal("After Cutscene", Host.ActiveScene);
            Host.Frames(10);
            Assert.Equal("Start", Host.ActiveScene);
            Assert.Empty(Host.Errors);

            TestWorld.Start(data);
            Host.LoadScene("Show First Cutscene");
            // With the first run's data, a single frame is enough to reach Start, so the cutscene
            // is not played again.
            Host.Frame();
            Assert.Equal("Start", Host.ActiveScene);
        }

        [Fact]
        public void EscapeSkipsTheIntro()
        {
            TestWorld.Start();
            Host.LoadScene("Show First Cutscene");
            Host.Frames(3);
            Host.PressKey(KeyCode.Escape);
            Host.Frame();
            Assert.Equal("After Cutscene", Host.ActiveScene);
        }
    }
}
