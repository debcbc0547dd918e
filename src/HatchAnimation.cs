/*
 * Plays the hatch's open animation each time a collider tagged Player Collider enters its trigger.
 */
using UnityEngine;

public class HatchAnimation : Detectable
{
	[SerializeField]
	private Animation _openAnimation; 

    private void OnTriggerEnter(Collider coll)
    {
    	if(coll.tag == "Player Collider")
    	{
    		_openAnimation.Play();
    	}
    }
}
