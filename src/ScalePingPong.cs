/*
 * On start, loops a linear ping-pong scale tween on this object by _scaleBy, 0.15 seconds each
 * way, optionally ignoring Time.timeScale.
 */
using UnityEngine;

public class ScalePingPong : MonoBehaviour
{
    [SerializeField] float _scaleBy;
    [SerializeField] bool _ignoreTimeScale;

    // Use this for initialization
    void Start()
    {
        iTween.ScaleBy(this.gameObject, iTween.Hash(
            "amount", new Vector3(_scaleBy, _scaleBy, _scaleBy),
            "time", 0.15f,
            "looptype", iTween.LoopType.pingPong,
            "easetype", iTween.EaseType.linear,
            "ignoretimescale", _ignoreTimeScale
        ));
    }
}
