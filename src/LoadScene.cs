/*
 * Waits five frames after start, logging once, then loads the scene named in _sceneName.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
	public string _sceneName;

	IEnumerator Start ()
	{
		yield return 0;
		Debug.Log("Waiting...");
		yield return 0;
		yield return 0;
		yield return 0;
		yield return 0;

		SceneManager.LoadScene( _sceneName );
	}
}
