/*
 * On start, slides the target 6 units toward negative x from where it stands, over 1.22 seconds
 * with exponential easing.
 */
using UnityEngine;

public class CutsceneMoveOut : MonoBehaviour
{
    public GameObject _target;

    private void Start()
    {
        Vector3 newPosition = _target.transform.position;
        newPosition.x -= 6;
        iTween.MoveTo(_target, iTween.Hash("position", newPosition, "time", 1.22f, "easetype", iTween.EaseType.easeInOutExpo));
    }
}
