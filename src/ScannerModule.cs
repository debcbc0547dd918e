/*
 * Base scanner component that, once started, repeatedly clears its result list, lets the
 * subclass's DoScan fill it, waits the scan interval and then passes that same list to
 * onScanComplete. StopScan ends the loop and empties the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScannerModule : MonoBehaviour 
{
    public delegate void OnScanComplete(List<Detectable> scannedObjects);
    public event OnScanComplete onScanComplete;

    protected bool _isScanning = false;
    protected float _scanInterval = 1.0f;
    protected List<Detectable> _scannedObjects = new List<Detectable>();
    protected IEnumerator _scanRoutine;

    public virtual void StartScan()
    {
        _isScanning = true;
        // The routine is stored so that StopScan can stop this exact coroutine.
        StartCoroutine(_scanRoutine = TimedScan());
    }

    public virtual void StopScan()
    {
        _isScanning = false;
        StopCoroutine(_scanRoutine);
        _scannedObjects.Clear();
    }

    protected virtual void DoScan()
    {

    }

    protected IEnumerator TimedScan()
    {
        while (_isScanning)
        {
            _scannedObjects.Clear();
            DoScan();
            yield return new WaitForSeconds(_scanInterval);
            onScanComplete(_scannedObjects);
        }
    }
}
