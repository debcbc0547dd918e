using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one dungeon level: builds it, starts the player walking, and moves on to the next level
/// when the goal is reached, a boss dies or the player dies.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Instance;

    [SerializeField]
    private int _width = 40;
    [SerializeField]
    private int _height = 40;
    [SerializeField]
    private int _splits = 4;
    [SerializeField]
    private PathFinderController _playerPathFinder;
    [SerializeField]
    private float _dieAnimationTime = 2f;

    private bool _isPaused;
    private float _timeScaleBeforePause = 1f;
    private bool _isRestarting;

    /// <summary>
    /// True stops game time; false gives back the time scale that was stopped.
    /// </summary>
    public bool Pause
    {
        set
        {
            if (value && !_isPaused)
            {
                _timeScaleBeforePause = Time.timeScale;
                Time.timeScale = 0f;
            }
            else if (!value && _isPaused)
            {
                Time.timeScale = _timeScaleBeforePause;
            }
            _isPaused = value;
        }
    }

    void Awake()
    {
        Instance = this;
        PlayerData.Instance.Stats.ON_DUNGEON_LEVEL_CHANGED += OnDungeonLevelChanged;
    }

    /// <summary>
    /// Waits a frame so LevelGenerator has made its room populator.
    /// </summary>
    IEnumerator Start()
    {
        yield return 0;

        PlayerData.Instance.ON_BOSS_KILLED += NextLevel;
        PlayerData.Instance.ON_SATAN_KILLED += NextLevel;
        PlayerData.Instance.Stats.ON_HEALTH_CHANGED += OnHealthChanged;

        LevelGenerator.Instance.Init(_width, _height, _splits, _playerPathFinder.AStarObject, PlayerData.Instance.AboutToFightBoss);

        List<IntVector2> points = new List<IntVector2>();
        points.Add(LevelGenerator.Instance.StartPosition());
        points.AddRange(LevelGenerator.Instance.AllSectionCenters());
        _playerPathFinder.Init(points);
        _playerPathFinder.MoveToNext();
    }

    void OnDestroy()
    {
        PlayerData.Instance.Stats.ON_DUNGEON_LEVEL_CHANGED -= OnDungeonLevelChanged;
        PlayerData.Instance.Stats.ON_HEALTH_CHANGED -= OnHealthChanged;
        PlayerData.Instance.ON_BOSS_KILLED -= NextLevel;
        PlayerData.Instance.ON_SATAN_KILLED -= NextLevel;
    }

    /// <summary>
    /// The boss is unlocked once the dungeon level reaches the boss interval; the button shows on
    /// that level.
    /// </summary>
    void OnDungeonLevelChanged(int dungeonLevel)
    {
        if (dungeonLevel >= PlayerData.Instance.Stats.BossInterval && !PlayerData.Instance.AboutToFightBoss)
        {
            PlayerData.Instance.Stats.BossUnlocked = true;
            InGameUI.Instance._fightBossButton.SetActive(true);
        }
    }

    public void PlayerReachedGoal()
    {
        NextLevel();
    }

    void NextLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void OnHealthChanged(float currentHealth, float maxHealth)
    {
        if (currentHealth > 0 || _isRestarting)
            return;

        _isRestarting = true;
        _playerPathFinder.HardStop();
        PlayerAnimations.Instance.PlayDie();
        PlayerData.Instance.OnDeathRestart();
        StartCoroutine(RestartAfterDeath());
    }

    /// <summary>
    /// After the die animation the run starts again from the first dungeon level with full health
    /// and no boss fight pending.
    /// </summary>
    IEnumerator RestartAfterDeath()
    {
        yield return new WaitForSeconds(_dieAnimationTime);

        PlayerData.Instance.Stats.DungeonLevel = 0;
        PlayerData.Instance.AboutToFightBoss = false;
        PlayerData.Instance.Stats.SetHealthToMax();
        NextLevel();
    }
}
