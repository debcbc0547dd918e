/*
 * Activates the assigned container object when the player data loaded event fires, subscribing in
 * Start and unsubscribing in OnDestroy.
 */
using UnityEngine;

public class EnableObjectOnLoadFinished : MonoBehaviour {
	
	public GameObject _containerObject;
	
	void Start() 
	{
		PlayerData.Instance.ON_PLAYER_DATA_LOADED += OnPlayerDataLoaded;
	}
	
	void OnDestroy()
	{
		PlayerData.Instance.ON_PLAYER_DATA_LOADED -= OnPlayerDataLoaded;
	}
	
	void OnPlayerDataLoaded()
	{
		_containerObject.SetActive(true);
	}
	
}
