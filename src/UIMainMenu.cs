/*
 * Drives the main menu panel. It starts hidden, shows the audio setting from PlayerPrefs, opens
 * and closes the about and delete-data dialogs, and saves before quitting. A confirmed delete
 * wipes the save folder, resets intro flags, destroys persistent tagged objects and restarts at
 * the first cutscene with a new-character flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class UIMainMenu : MonoBehaviour
{
    public GameObject _aboutDialog;
    public GameObject _deleteDataDialog;
    public GameObject _cloudLoadDialog;
    public GameObject _cloudSaveDialog;
    public GameObject _cloudLoadSelectButton;

    public Text _cloudLoadText;
    public Text _cloudSaveText;
    public Text _audioText;

    public GameObject _blackoutPanel;
    private PlayerData.SaveDataStructure _cloudGame;
    private bool _isLoading;

    // Use this for initialization
    void Start()
    {
        // Hides the menu at startup, so it only shows when other code activates it, at which point
        // OnEnable refreshes the audio label.
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {
		if (_audioText == null)
			return;
		
		// A missing "Audio" key counts as on, the same test AudioToggle uses.
		if (!PlayerPrefs.HasKey("Audio") || PlayerPrefs.GetInt("Audio") == 1)
		{
			_audioText.text = "Audio: on";
		}
		else
		{
			_audioText.text = "Audio: off";
		}
    }

    void OnDisable()
    {

    }

	public void AudioToggle()
	{
		// With no stored key the audio counts as on, so the first toggle writes 0 and turns it
		// off.
		if (!PlayerPrefs.HasKey("Audio") || PlayerPrefs.GetInt("Audio") == 1)
		{
			PlayerPrefs.SetInt("Audio", 0);
			_audioText.text = "Audio: off";
		}
		else
		{
			PlayerPrefs.SetInt("Audio", 1);
			_audioText.text = "Audio: on";
		}
	}
	
    public void AskPermissionToDeleteData()
    {
        _deleteDataDialog.SetActive(true);
    }

    public void DeletePermissionGranted()
    {
		OnDeleteFinished(true);
    }

    /// <summary>
    /// Here it is only called with true; false would just hide the confirmation dialog.
    /// </summary>
    private void OnDeleteFinished(bool success)
    {
        // Hide Dialog
        if (!success)
        {
            _deleteDataDialog.SetActive(false);
            return;
        }

        // Delete file
		try
		{
			DirectoryInfo DirInfo = new DirectoryInfo(Application.persistentDataPath + "/0");
			// If the folder is missing, the exception skips both pref resets below, but the
			// restart still runs.
			DirInfo.Delete(true);

			PlayerPrefs.SetInt("ShownHint1", 0);
			PlayerPrefs.SetInt("IntroShown",0);
		}
		catch (DirectoryNotFoundException)
		{
			Debug.Log("---- DirectoryNotFoundException ----");
		}

		// Destroy all DontDestroyOnLoad objects
		var gos = GameObject.FindGameObjectsWithTag("DontDestroyOnLoad");   // Get everything with the DontDestroyOnLoad tag
		
		// Tagged objects would otherwise survive the scene load and carry old state into the new
		// game.
		foreach (var go in gos) Destroy (go);                               // Destroy it :)
		
        // Restart game
        PlayerPrefs.SetInt("StartNewCharacter", 1);
        SceneManager.LoadScene("Show First Cutscene");
    }

    public void DeletePermissionDenied()
    {
        _deleteDataDialog.SetActive(false);
    }

    public void ShowAboutDialog()
    {
        _aboutDialog.SetActive(true);
    }

    public void CloseAboutDialog()
    {
        _aboutDialog.SetActive(false);
    }

    public void ExitApp()
    {
        PlayerData.Instance.OnDoSave();
        Application.Quit();
    }

    public void CloseMainMenu()
    {
        this.gameObject.SetActive(false);
    }

}
