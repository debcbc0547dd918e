/*
 * Sends the first launch to the intro cutscene and later launches to Start, saving a nonzero
 * IntroShown pref before loading the cutscene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShowFirstCutscene : MonoBehaviour 
{
	private void Start()
	{
		if(PlayerPrefs.HasKey("IntroShown") && PlayerPrefs.GetInt("IntroShown") != 0)
		{
			SceneManager.LoadScene("Start");
			return;
		}
		PlayerPrefs.SetInt("IntroShown", 1);
		SceneManager.LoadScene("Cutscene0");
	}
}
