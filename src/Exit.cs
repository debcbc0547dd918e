/*
 * Detectable marker for an exit; its Start and Update do nothing.
 */
using UnityEngine;

public class Exit : Detectable
{

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
