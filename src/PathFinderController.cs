/*
 * Walks its GameObject across the grid one AStar step at a time, using iTween for the motion.
 * MoveToNext computes a path to the current goal and tweens to the next cell. The tween's
 * completion callback, MoveAnimationComplete, clears the step's map costs, advances the position
 * and calls MoveToNext again, so movement loops until a pause or a path failure ends it. Goals
 * come from a list of search points used nearest-first. Touching a Goal collider switches to
 * pursuit, and arriving then reports the goal to Game. Internal positions hold y negated relative
 * to search points and GridToWorldOffset input, which is why several steps flip the sign.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(AStar))]
public class PathFinderController : MonoBehaviour
{
    public delegate void MoveComplete();

    public AStar                _aStar;
    private float               _moveSpeed      = 6f;
    [SerializeField]
    private bool                _affectEnemyMap = false;
    [SerializeField]
    private bool                _affectDynamicMap = true;

    private IntVector2          _currentPosition;
    private IntVector2          _goalPosition;
    private IntVector2          _targetPosition;

    /// <summary>
    /// Search points keep the y sign that GridToWorldOffset expects; a point's y is negated into
    /// internal space when it is chosen.
    /// </summary>
    private List<IntVector2>    _searchPoints = new List<IntVector2>();
    private List<bool>          _visitedSearchPoints = new List<bool>();

    private AStar.PathNode[]    _path;

    private int                 _weight;
    /// <summary>
    /// DynamicMap nodes around the current cell whose cost was lowered for this step. ResetCost and
    /// SetMapWeights set them back to 0.
    /// </summary>
    private AStar.PathNode[]    _surroundingNodes;
    /// <summary>
    /// Enemy-map node marked at the current cell when _affectEnemyMap is on.
    /// </summary>
    private AStar.PathNode      _currentNode;

    private bool                _isMoving = false;
    private bool                _isPaused = false;

    public MoveComplete         ON_MOVE_COMPLETE;

    private enum SearchState
    {
        ROAMING = 0,
        PURSUIT
    };

    private SearchState         _searchState = SearchState.ROAMING;


    #region Properties
    public bool IsMoving
    {
        get { return _isMoving; }
    }

    public bool IsPaused
    {
        get { return _isPaused; }
        set { print("Set: ispaused"); _isPaused = value; }
    }

    public List<IntVector2> SearchPoints
    {
        get { return _searchPoints; }
        // Assigning a new list immediately takes its nearest point as the goal.
        set { _searchPoints = value; SetNewSearchPoint(); }
    }

    public float MoveSpeed
    {
        get { return _moveSpeed; }
        set { _moveSpeed = value; }
    }

    public IntVector2 CurrentPosition
    {
        get { return _currentPosition; }
        set { _currentPosition = value; }
    }

    public IntVector2 GoalPosition
    {
        get { return _goalPosition; }
        set { _goalPosition = value; }
    }

    public IntVector2 TargetPosition
    {
        get { return _targetPosition; }
    }

    public AStar AStarObject
    {
        get { return _aStar; }
        set { _aStar = value; }
    }

    public int Weight
    {
        get { return _weight; }
        set { _weight = value; }
    }
    #endregion

    /// <summary>
    /// The first point is where the mover is placed and starts. The remaining points become search
    /// points, and the nearest one becomes the first goal. The passed list is modified in place.
    /// Speed comes from player stats, and the behaviour subscription is removed in OnDestroy.
    /// </summary>
    public void Init(List<IntVector2> points)
    {
        int startIndex = 0;

        Vector3 firstPoint = LevelGenerator.GridToWorldOffset(points[startIndex]);
        transform.position = firstPoint;
        _currentPosition = points[startIndex];
        // Internal positions hold y negated, so point (2, 3) is stored as (2, -3).
        _currentPosition.y *= -1;
        _targetPosition = _currentPosition;

        points.RemoveAt(startIndex);
        _searchPoints = points;
        SetNewSearchPoint();

        _moveSpeed = PlayerData.Instance.Stats.RealMoveSpeed;

        gameObject.SetActive(true);

        PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED += OnBehavioursChanged;
    }

    /// <summary>
    /// Enemies take their grid cell from their current world position and store the list without
    /// choosing a goal. A goal comes later through GoalPosition, SearchPoints or EnterPursuit.
    /// </summary>
    public void InitEnemy(List<IntVector2> points)
    {
        // Position is in the middle from the spawned entry

        _currentPosition = LevelGenerator.WorldToGridOffset(transform.position);
        _targetPosition = _currentPosition;

        // All points in a list
        _searchPoints = points;
    }

    /// <summary>
    /// Stops the tween mid-step and clears this mover's map costs. ResumeMovement restarts from
    /// _currentPosition, which only advances when a tween completes.
    /// </summary>
    public void HardStop()
    {
        StopMovement();
        StopITweens();
        ResetCost();
        _isMoving = false;
    }

    public void EnterPursuit( IntVector2 target )
    {
        _searchState = SearchState.PURSUIT;
        _goalPosition = target;
    }

    private void SearchedAllPoints()
    {
    }

    /// <summary>
    /// Chooses the search point with the smallest Manhattan distance, comparing -v.y because the
    /// current position holds y negated, and removes it from the list. Example: at (2, -3), points
    /// (2, 5) and (6, 3) score 2 and 4, so (2, 5) is chosen and the goal becomes (2, -5). Returns
    /// false on an empty list.
    /// </summary>
    private bool SetNewSearchPoint()
    {
        if ( _searchPoints.Count < 1 )
        {
            SearchedAllPoints();
            return false;
        }

        int closestIndex = 0;
        // A point 999 or more away never beats this sentinel, and if no point does, index 0 is
        // chosen.
        float dist = 999f;

        // find closest
        foreach (IntVector2 v in _searchPoints)
        {
            float curDist = Mathf.Abs( v.x - _currentPosition.x ) + Mathf.Abs( -v.y - _currentPosition.y );

            if (curDist < dist)
            {
                // IndexOf finds the first equal entry, so with duplicates the earliest copy is the
                // one chosen and removed.
                closestIndex = _searchPoints.IndexOf(v);
                dist = curDist;
            }
        }

        _goalPosition = new IntVector2(_searchPoints[closestIndex].x, _searchPoints[closestIndex].y);
        _goalPosition.y = -_goalPosition.y;

        _searchPoints.RemoveAt(closestIndex);

        return true;
    }

    /// <summary>
    /// A null path drops back to roaming and retries with the next search point. Each retry removes
    /// a point, so the recursion ends once the list is empty.
    /// </summary>
    private bool ComputePath()
    {
        _path = _aStar.FindPath(_currentPosition, _goalPosition);

        if (_path == null)
        {
            _searchState = SearchState.ROAMING;

            if ( SetNewSearchPoint() )
            {
                return ComputePath();
            }

            return false;
        }

        // In pursuit, an empty path means the goal cell is reached: Game is told and false is
        // returned, so MoveToNext stops. While roaming, the next search point is tried instead.
        if ( _path.Length < 1 )
        {
            if ( _searchState == SearchState.PURSUIT )
            {
                // Found goal
                ReachedGoal();
            }
            else
            {
                if ( SetNewSearchPoint() )
                {
                    return ComputePath();
                }
                return false;
            }
        }
        else if ( _path.Length > 0 )
        {
            // The last path entry is the cell this step tweens to; its y is flipped into search
            // point space for GridToWorldOffset.
            _targetPosition = _path[_path.Length - 1].Position;
            _targetPosition.y *= -1;

            return true;
        }

        return false;
    }

    private void OnBehavioursChanged()
    {
    }

    /// <summary>
    /// The old neighbours are set to 0 rather than having the weight added back. The new neighbours
    /// then have the weight subtracted.
    /// </summary>
    private void SetMapWeights(int newWeight)
    {
        // Set previous weights back
        if (_surroundingNodes != null)
        {
            for (int i = 0; i < _surroundingNodes.Length; ++i)
            {
                _surroundingNodes[i].Cost = 0;
            }
        }

        _surroundingNodes = DynamicMap.Instance.SurroundingNodes(_currentPosition.x, _currentPosition.y);

        for (int i = 0; i < _surroundingNodes.Length; ++i)
        {
            _surroundingNodes[i].Cost -= newWeight;
        }
    }

    public void StopMovement()
    {
        _isPaused = true;
    }

    public void ResumeMovement()
    {
        _isPaused = false;
        MoveToNext();
    }

    public void MoveToNext()
    {
        // A pause takes effect at the next cell boundary, because this code does not stop a tween
        // that is already running.
        if (_isPaused)
        {
            _isMoving = false;
            return;
        }

        if (ComputePath())
        {
            // Change map as we go:
            if (_affectDynamicMap)
                SetMapWeights(_weight);

            // The previous enemy-map node has its cost lowered by 10 before SetEnemyNode marks the
            // current cell with 10.
            if ( _affectEnemyMap )
            {
                if (_currentNode != null)
                    _currentNode.Cost -= 10;

                _currentNode = DynamicMap.Instance.SetEnemyNode( _currentPosition.x, _currentPosition.y, 10 );
            }

            // Movers that do not affect the dynamic map refresh their speed from player stats on
            // every step.
            if ( ! _affectDynamicMap )
            {
                _moveSpeed = PlayerData.Instance.Stats.RealMoveSpeed;
            }

            _isMoving = true;
            // The tween's oncomplete names MoveAnimationComplete, which iTween calls by name on
            // this GameObject to continue the loop.
            iTween.MoveTo(gameObject, iTween.Hash(
              "speed",      _moveSpeed,
              "position",   LevelGenerator.GridToWorldOffset(_targetPosition),
              "oncomplete", "MoveAnimationComplete",
              "oncompletetarget", gameObject,
              "easetype",   iTween.EaseType.linear
            ));
        }
        else
            _isMoving = false;
    }

    public void StopITweens()
    {
        iTween.Stop(gameObject);
    }

    public void ResetCost()
    {
        if (_surroundingNodes == null)
            return;

        foreach (AStar.PathNode v in _surroundingNodes)
        {
            v.Cost = 0;
        }

        // The enemy map mark is undone once; MoveToNext then has no previous cell to undo.
        if ( _affectEnemyMap && _currentNode != null )
        {
            _currentNode.Cost -= 10;
            _currentNode = null;
        }
    }

    private void MoveAnimationComplete()
    {
        // Costs are cleared and the event fires before the position advances, so listeners still
        // see the previous cell in CurrentPosition.
        ResetCost();

        // Fire off that this move is complete, in case anyone wants to use it.
        if (ON_MOVE_COMPLETE != null)
        {
            ON_MOVE_COMPLETE();
        }

        // The target is held in search point space, so its y is negated back into internal space.
        _currentPosition = _targetPosition;
        _currentPosition.y *= -1;
        MoveToNext();
    }

    private void ReachedGoal()
    {
        Game.Instance.PlayerReachedGoal();
    }

    void OnDestroy()
    {
        if (PlayerData.Instance != null)
            PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED -= OnBehavioursChanged;
    }

    void OnTriggerEnter(Collider c)
    {
        if (    c.GetComponent<Goal>() != null )
        {
            // The user has reached the goal, go to pursuit:
            Goal goal = c.GetComponent<Goal>();
            // The goal's cell becomes the pursuit target, which takes effect the next time
            // ComputePath runs.
            EnterPursuit(LevelGenerator.WorldToGridOffset(goal.transform.position));
        }
    }
}
