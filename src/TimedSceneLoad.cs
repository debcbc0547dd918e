/*
 * Waits until PlayerData reports its data loaded, then loads the named scene after the configured
 * delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class TimedSceneLoad : MonoBehaviour
{

    public float _waitTime;
    public string _sceneName;

	void Start()
    {
        PlayerData.Instance.ON_PLAYER_DATA_LOADED += LoadScene;
	}

    void OnDestroy()
    {
        // Unsubscribing stops the singleton's event from calling back into a destroyed object.
        PlayerData.Instance.ON_PLAYER_DATA_LOADED -= LoadScene;
    }

    void LoadScene()
    {
        StartCoroutine(DelayedSceneLoad());
    }

    IEnumerator DelayedSceneLoad()
    {
        Debug.Log("LoadScene called.");

        yield return new WaitForSeconds(_waitTime);
        SceneManager.LoadScene(_sceneName);
    }
}
