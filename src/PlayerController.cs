/*
 * Steers the object with a neural network fed by a scanner: each scan becomes one normalized XZ
 * direction per expected object type, the network's first output sets a destination marker one
 * unit away, and Update eases toward it. Init must run first to build the input layout and add the
 * components.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	public Transform _destinationMarker;
	private ANN _ann;
	private ScannerModule _scannerModule;	
	private List<Detectable> _inputTypes = new List<Detectable>();
	private Vector3 _destination = Vector3.zero;

	public void Init()
	{
		// Order fixes network inputs; repeated types take separate objects, and unmatched slots
		// stay zero.
		_inputTypes.Add(new Exit());
		_inputTypes.Add(new Wall());
		_inputTypes.Add(new MarkedFloor());
		_inputTypes.Add(new MarkedFloor());
		_inputTypes.Add(new Floor());
		_inputTypes.Add(new Floor());
		_scannerModule = gameObject.AddComponent<CircleScanner>();
		_ann = gameObject.AddComponent<ANN>();
		_scannerModule.onScanComplete += OnScanComplete;
		_scannerModule.StartScan();
		_destinationMarker.position = transform.position;
	}

	private void Update()
	{
		transform.LookAt(_destinationMarker.position);
		iTween.MoveUpdate(gameObject, iTween.Hash("time", 4f, "position", _destinationMarker.position, "easing", iTween.EaseType.linear));
	}

	public void SetDestination(Vector2 dir)
	{
		dir.Normalize();
		Vector3 fd = Vector3.zero;
		fd.x = dir.x;
		fd.z = dir.y;
		_destination = fd;
		// Maps 2D y to world z.
		_destinationMarker.position = transform.position + _destination;
	}

	public void OnScanComplete(List<Detectable> scannedObjects)
	{
		if (scannedObjects.Count == 0)
		{
			return;
		}
		Vector2[] parsedObjects = new Vector2[_inputTypes.Count];
		bool[] found = new bool[_inputTypes.Count];
		for (int i = 0; i < _inputTypes.Count; i++)
		{
			foreach (Detectable scannedObj in scannedObjects)
			{
				if (scannedObj == null)
				{
					continue;
				}
				if (scannedObj.GetType() == _inputTypes[i].GetType())
				{
					parsedObjects[i] = RelativePositionNormalized2D(scannedObj.transform.position);
					// Removing the match from the caller's list lets the repeated slot pick
					// another object; the break stops enumeration right after the change.
					scannedObjects.Remove(scannedObj);
					break;
				}
				else
				{
					parsedObjects[i] = Vector2.zero;
				}
			}
		}
		Vector2[] output = _ann.Compute(parsedObjects);
		SetDestination(output[0]);
	}

	private Vector2 RelativePositionNormalized2D(Vector3 objectPosition)
	{
		Vector2 destination = new Vector2();
		Vector2 origin = new Vector2();
		origin.x = transform.position.x;
		origin.y = transform.position.z;
		destination.x = objectPosition.x;
		destination.y = objectPosition.z;
		// Example: player at origin, object at (3, 5, 4) gives (0.6, 0.8); height is ignored.
		return (destination - origin).normalized;
	}
}
