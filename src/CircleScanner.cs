/*
 * Scanner that adds a trigger sphere on StartScan and, on each scan tick, regrows the sphere from
 * zero so that Detectable objects it touches are added to the base class's scan list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CircleScanner : ScannerModule 
{
    SphereCollider _sphereCollider = null;
    [SerializeField]float _scannerRadius = 5.0f;

	// Use this for initialization
	void Start () 
    {
        _scanInterval = 1;
	}

    public override void StartScan()
    {
        _sphereCollider = gameObject.AddComponent<SphereCollider>();
        _sphereCollider.center = Vector3.zero;
        _sphereCollider.radius = _scannerRadius;
        _sphereCollider.isTrigger = true;
        base.StartScan();
    }

    void OnTriggerEnter(Collider c)
    {
        Detectable detect = c.GetComponent<Detectable>();
        if (detect)
        {
            _scannedObjects.Add(detect);
        }
    }

    IEnumerator GrowScanArea()
    {
        _sphereCollider.radius = 0;
        while (_sphereCollider.radius < _scannerRadius)
        {
            // Grows by twice the radius per second, so it reaches full size in about half a
            // second, within the one-second interval set in Start.
            _sphereCollider.radius += Time.deltaTime * _scannerRadius * 2;
            yield return 0;
        }
        _sphereCollider.radius = _scannerRadius;
    }

    protected override void DoScan()
    {
        StartCoroutine(GrowScanArea());
    }
}
