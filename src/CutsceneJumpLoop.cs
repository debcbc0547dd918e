/*
 * Bobs the target up by 0.15 units and back every 0.1 seconds, looping with iTween's ping-pong
 * mode.
 */
using UnityEngine;

public class CutsceneJumpLoop : MonoBehaviour
{
    public GameObject _target;

    private void Start()
    {
        Vector3 amount = new Vector3(0, 0.15f, 0);
        iTween.MoveBy(_target, iTween.Hash("amount", amount, "time", 0.1f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }
}
