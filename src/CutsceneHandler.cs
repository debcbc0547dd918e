/*
 * Plays a cutscene clip by clip. Each ShowNextClip call shows the next animation object, plays its
 * voiceover and types its subtitle, then re-enables the next button. After the last subtitle, the
 * next call fades the audio and loads the following scene, and Escape skips straight there. The
 * three arrays share one index, so the animation and voiceover arrays need at least as many
 * entries as the subtitle array.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CutsceneHandler : MonoBehaviour 
{
	[SerializeField]
	private Text _subtitlesText;
	[SerializeField]
	private GameObject _nextButton;
	[SerializeField]
	private string[] _subtitles;
	[SerializeField]
	private GameObject[] _animations;
	[SerializeField]
	private AudioClip[] _voiceovers;

	private AudioSource _voiceoverAus;
	private int index;
	
	private void Start()
	{
		_voiceoverAus = this.GetComponent<AudioSource>();
		// An Audio pref of 0 mutes every active AudioSource found at start, the voiceover source
		// included.
		if(PlayerPrefs.HasKey("Audio") && PlayerPrefs.GetInt("Audio") == 0)
		{
			AudioSource[] auses = GameObject.FindObjectsOfType<AudioSource>();
			foreach(AudioSource aus in auses)
			{
				aus.mute = true;
			}
		}
		ShowNextClip();
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("After Cutscene");
		}	
	}

	public void ShowNextClip()
	{
		// index advances only when a subtitle finishes typing, so after the last clip it equals
		// the subtitle count and the next press ends the cutscene.
		if(index == _subtitles.Length)
		{
			StartCoroutine(DelayedSceneChange());
		}
		else
		{
			StartCoroutine(ShowSubtitle());	
		}
	}

	private IEnumerator DelayedSceneChange()
	{
		AudioSource aus = GameObject.FindObjectOfType<AudioSource>();
		// Lowers one AudioSource's volume by one unit per second, so a full volume of 1 fades out
		// in about a second.
		while(aus.volume > 0)
		{
			aus.volume -= Time.deltaTime;
			yield return null;
		}
		SceneManager.LoadScene("After Cutscene");
	}

	private IEnumerator ShowSubtitle()
	{
		_nextButton.SetActive(false);
		_subtitlesText.text = string.Empty;
		_animations[index].SetActive(true);
		yield return new WaitForSeconds(0.33f);
		_voiceoverAus.Stop();
		if(_voiceovers[index] != null)
		{
			_voiceoverAus.PlayOneShot(_voiceovers[index]);
		}

		// Adds one character per 0.002 s wait; each wait resumes on a later frame, so roughly one
		// character appears per frame.
		for(int i = 0; i < _subtitles[index].Length; i++)
		{
			_subtitlesText.text += _subtitles[index][i];
			yield return new WaitForSeconds(0.002f);
		}
		index++;
		_nextButton.SetActive(true);
		
	}
}
