/*
 * On start, slides the target to x = -1 plus the offset over 1.22 seconds while keeping y and z;
 * an offset of 0.5 ends at x = -0.5.
 */
using UnityEngine;

public class CutsceneMoveIn : MonoBehaviour 
{
    public GameObject _target;
    public float _offset;

    private void Start()
    {
        Vector3 newPosition = _target.transform.position;
        newPosition.x = -1 + _offset;
        iTween.MoveTo(_target, iTween.Hash("position", newPosition, "time", 1.22f, "easetype", iTween.EaseType.easeInOutExpo));
    }
}
