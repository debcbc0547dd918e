/*
 * Makes the target pop: iTween starts it at 1.2 times its current scale and shrinks it back to
 * that scale in 0.1 seconds.
 */
using UnityEngine;

public class CutsceneScalePop : MonoBehaviour
{
    public GameObject _target;

    private void Start()
    {
        Vector3 scale = _target.transform.localScale;
        scale *= 1.2f;
        iTween.ScaleFrom(_target, iTween.Hash("scale", scale, "time", 0.1f, "easetype", iTween.EaseType.linear));        
    }
}
