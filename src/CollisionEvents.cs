/*
 * Forwards Unity's trigger callbacks on this object to whatever handlers are attached to the three
 * delegate fields, so another component can react to this collider's triggers. A callback with no
 * handler attached does nothing.
 */
using UnityEngine;

public class CollisionEvents : MonoBehaviour 
{
	public delegate void TriggerEnter(Collider c);
	public delegate void TriggerExit(Collider c);
	public delegate void TriggerStay(Collider c);
	
	public TriggerEnter ON_TRIGGER_ENTER;
	public TriggerExit ON_TRIGGER_EXIT;
	public TriggerStay ON_TRIGGER_STAY;
	
	public void OnTriggerEnter(Collider c)
	{
		if(ON_TRIGGER_ENTER != null)
		{
			ON_TRIGGER_ENTER(c);
		}
	}
	
	public void OnTriggerExit(Collider c)
	{
		if(ON_TRIGGER_EXIT != null)
		{
			ON_TRIGGER_EXIT(c);
		}
	}
	
	public void OnTriggerStay(Collider c)
	{
		if(ON_TRIGGER_STAY != null)
		{
			ON_TRIGGER_STAY(c);
		}
	}
}
