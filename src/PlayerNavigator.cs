/*
 * Steers the player's path finder toward either a nearby enemy or the level goal. A sphere trigger
 * grown from zero picks the first enemy that the behaviour settings rate above zero. The player
 * then follows that enemy after each of its moves and each behaviour weight change, and falls back
 * to the goal when the target dies, stops path finding or is rated below zero.
 */
using UnityEngine;
using System.Collections;

public class PlayerNavigator : MonoBehaviour
{
    [SerializeField]
    private PathFinderController _playerPathFinder;

    private IntVector2 _goalPosition;
    private Enemy _currentTarget;

    /// <summary>
    /// Shrinks the trigger to zero and widens it by one unit per second of game time, so closer
    /// enemies enter first; a radius of 3 takes about three seconds, and the last step is clamped
    /// back to 3.
    /// </summary>
    private IEnumerator Start()
    {
        SphereCollider c = GetComponent<SphereCollider>();

        float r = c.radius;
        c.radius = 0;

        yield return 0;
        while (c.radius < r)
        {
            c.radius += Time.deltaTime;
            yield return 0;
        }
        if (c.radius > r) c.radius = r;

        // Subscribed only after the growth finishes; OnDestroy removes it.
        PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED += UpdateTargetLocation;
    }

    void OnTriggerEnter(Collider coll)
    {
        if (_currentTarget == null)
        {
            Enemy enemy = coll.GetComponent<Enemy>();
            if (enemy == null || enemy.IsDead)
                return;

            // A rating of exactly 0 never selects an enemy, but UpdateTargetLocation drops a
            // target only below 0, so a target whose rating falls to 0 is still followed.
            if (PlayerData.Instance.Behaviour.GetBehaviourValueByType(enemy.Type) > 0)
            {
                _currentTarget = enemy;
                _currentTarget._pathFinder.ON_MOVE_COMPLETE += UpdateTargetLocation;
                _currentTarget.ON_DEATH += OnTargetDeath;

                _goalPosition = LevelGenerator.Instance.GoalPosition();
                // The goal's y is negated before use, as SetGoalAsTarget also does.
                _goalPosition.y *= -1;

                UpdateTargetLocation();
            }
        }
    }

    void OnDestroy()
    {
        if (_currentTarget != null)
        {
            _currentTarget._pathFinder.ON_MOVE_COMPLETE -= UpdateTargetLocation;
            _currentTarget.ON_DEATH -= OnTargetDeath;
        }

        PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED -= UpdateTargetLocation;
    }

    void OnTargetDeath()
    {
        SetGoalAsTarget();
    }

    void OnTargetEnemyMoveComplete()
    {
        UpdateTargetLocation();
    }

    void SetGoalAsTarget()
    {
        if (_currentTarget != null)
        {
            _currentTarget._pathFinder.ON_MOVE_COMPLETE -= UpdateTargetLocation;
            _currentTarget.ON_DEATH -= OnTargetDeath;
            _currentTarget = null;
        }

        _goalPosition = LevelGenerator.Instance.GoalPosition();
        _goalPosition.y *= -1;
        _playerPathFinder.GoalPosition = _goalPosition;
        _playerPathFinder.ResumeMovement();
    }

    void UpdateTargetLocation()
    {
        if (_currentTarget == null)
        {
            _currentTarget = null;
            SetGoalAsTarget();

            return;
        }

        if (_currentTarget.IsDead || PlayerData.Instance.Behaviour.GetBehaviourValueByType(_currentTarget.Type) < 0)
        {
            SetGoalAsTarget();
            return;
        }

        if (_currentTarget._pathFinder.enabled)
        {
            _playerPathFinder.GoalPosition = _currentTarget._pathFinder.CurrentPosition;
        }
        else
        {
            SetGoalAsTarget();
        }
    }
}
