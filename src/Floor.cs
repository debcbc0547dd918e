/*
 * Floor tile marker whose object is destroyed in LateUpdate while _doDestroy is true; Init is an
 * overridable hook.
 */
using UnityEngine;

public class Floor : Detectable
{
	
	public GameObject _markedFloorPrefab;

	
	private bool _doDestroy;
	
	public virtual void Init()
	{
		
	}
	
	public void OnTriggerEnter(Collider c)
	{
	}
	
	private void LateUpdate()
	{
		if(_doDestroy)
		{
			Destroy(gameObject);
		}
	}
}
