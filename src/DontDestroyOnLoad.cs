/*
 * Keeps the object it sits on alive across scene loads, from Awake on.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour 
{
	private void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
}
