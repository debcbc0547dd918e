/*
 * Drives an enemy's legacy Animation clips by name and turns the enemy to face its travel
 * direction or the player. Clip names are the serialized prefix plus _walk, _attack, _idle or
 * _die. A per-frame coroutine started in Start handles facing until PlayDeath stops it, and Enemy
 * sets LookAtPlayer while attacking. Each Play method returns early if its clip is already
 * playing, so repeated calls do not restart it.
 */
using UnityEngine;
using System.Collections;

public class EnemyAnimations : MonoBehaviour
{
    [SerializeField]
    private Animation _animator;
    [SerializeField]
    private string _animationPrefix;

    private Vector3 _lastPosition;

    private string _walkAnimation;
    private string _attackAnimation;
    private string _idleAnimation;
    private string _deathAnimation;

    private bool _lookAtPlayer;
    private Transform _playerTransform;

    public bool LookAtPlayer
    {
        get { return _lookAtPlayer; }
        set { _lookAtPlayer = value; }
    }

    private void Start()
    {
        _playerTransform = GameObject.FindGameObjectWithTag("Player Collider").transform;
        _walkAnimation = _animationPrefix + "_walk";
        _attackAnimation = _animationPrefix + "_attack";
        _idleAnimation = _animationPrefix + "_idle";
        _deathAnimation = _animationPrefix + "_die";
        StartCoroutine("UpdateDirection");
        PlayWalk();
    }

    private IEnumerator UpdateDirection()
    {
        while (true)
        {
            yield return 0;
            // Both branches leave the forward axis pointing away from what the enemy faces: the
            // player branch turns 180° after LookAt, and the move branch looks back at the
            // previous position, so the model's front is its local -Z.
            Vector3 curPosition = transform.position;
            if (_lookAtPlayer)
            {
                // Turning is skipped within 0.1 units of the player.
                if (Mathf.Abs((_playerTransform.position - transform.position).magnitude) > 0.1f)
                {
                    transform.LookAt(_playerTransform);
                    transform.Rotate(new Vector3(0f, 180f, 0f));
                }
            }
            else if (_lastPosition != Vector3.zero && curPosition != _lastPosition)
            {
                transform.LookAt(_lastPosition);
            }
            _lastPosition = curPosition;
        }
    }

    public void PlayWalk()
    {
        if (_animator.IsPlaying(_walkAnimation))
        {
            return;
        }

        _animator.Play(_walkAnimation);
    }

    public void PlayIdle()
    {
        if (_animator.IsPlaying(_idleAnimation))
        {
            return;
        }

        _animator.Play(_idleAnimation);
    }

    public void PlayAttack()
    {
        if (_animator.IsPlaying(_attackAnimation))
        {
            return;
        }

        _animator.Play(_attackAnimation);
    }

    public void PlayDeath()
    {
        if (_animator.IsPlaying(_deathAnimation))
        {
            return;
        }

        _animator.Play(_deathAnimation);
        StopCoroutine("UpdateDirection");
    }

    /// <summary>
    /// Length of the Animation's default clip, not necessarily the one playing; Enemy uses it as
    /// the swing wait, and it is 0 without an animator or clip.
    /// </summary>
    public float CurrentAnimationDuration()
    {
        if (_animator == null)
        {
            return 0f;
        }

        if (_animator.clip == null)
        {
            return 0f;
        }

        return _animator.clip.length;
    }

    public bool AnimationIsPlaying()
    {
        if (_animator == null)
        {
            return false;
        }

        return _animator.isPlaying;
    }
}
