/*
 * Runs one enemy: it idles until its detection collider reports the player collider, then chases
 * through the PathFinderController. While its attack collider overlaps the player it stands and
 * attacks on a timer, and it resumes the chase once the player leaves. Hits arrive through
 * TakeDamage, which applies per-type resistances, shows feedback and calls Die when health runs
 * out. Health, damage and level are scaled once in Start from the player's progress, and the
 * _isDead, _isAttacking, _isPursuing and _isSwinging flags decide which trigger callbacks act.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(PathFinderController))]
public class Enemy : Detectable
{

    public delegate void OnDeath();

    [Header("Attributes")]
    [SerializeField]
    protected string _name = "name name";
    [SerializeField]
    protected float _health = 1f;
    [SerializeField]
    protected float _moveSpeed = 1.5f;
    [SerializeField]
    protected float _attackSpeed = 2f;
    /// <summary>
    /// Set in Start to the same factor that scales health and damage; Die passes it to the loot
    /// drop and awards ten experience per level.
    /// </summary>
    protected int _level = 1;

    [Header("Damage types")]
    [SerializeField]
    protected float _physicalDamage = 1f;
    [SerializeField]
    protected float _occultDamage = 0f;
    [SerializeField]
    protected float _bioDamage = 0;
    [SerializeField]
    protected float _fireDamage = 0f;

    [Header("Resistances")]
    [SerializeField]
    protected float _resPhysical = 0f;
    [SerializeField]
    protected float _resBio = 0f;
    [SerializeField]
    protected float _resOccult = 0f;
    [SerializeField]
    protected float _resFire = 0f;

    [Header("Dependencies")]
    public PathFinderController _pathFinder;
    public CollisionEvents _attackCollider;
    public CollisionEvents _detectionCollider;
    [SerializeField]
    protected EnemyAnimations _animations;
    [SerializeField]
    protected Sprite _iconImage;
    [SerializeField]
    protected CharacterSFX _enemySfx;

    /// <summary>
    /// Invoked once from Die, after the enemy is marked dead and its movement stopped and before
    /// the kill is reported to PlayerData.
    /// </summary>
    public OnDeath ON_DEATH;

    public float PhysicalDamage { get { return _physicalDamage; } }
    public float OccultDamage { get { return _occultDamage; } }
    public float BioDamage { get { return _bioDamage; } }
    public float FireDamage { get { return _fireDamage; } }

    public float ResPhysical { get { return _resPhysical; } }
    public float ResBio { get { return _resBio; } }
    public float ResOccult { get { return _resOccult; } }
    public float ResFire { get { return _resFire; } }

    public Sprite IconImage { get { return _iconImage; } }
    public bool IsDead { get { return _isDead; } }

    [SerializeField]
    protected bool _isBoss;
    [SerializeField]
    protected bool _isSatan;

    protected bool _isDead;
    /// <summary>
    /// Key passed to the player's behaviour data to fetch this enemy's path weight.
    /// </summary>
    [SerializeField]
    protected int _type;

    public int Type
    {
        get { return _type; }
        set { _type = value; }
    }

    /// <summary>
    /// True from the first player contact with the attack collider until ResumeChase finishes;
    /// while set, further contacts and detections are ignored.
    /// </summary>
    protected bool _isAttacking;
    /// <summary>
    /// While true, TimedDamage keeps its timing loop but deals no damage and plays no attack.
    /// </summary>
    protected bool _immobilized;
    private IEnumerator _immobilizedTimer;
    /// <summary>
    /// True while TimedDamage waits out the attack animation; ResumeChase waits for it to clear
    /// before ending the attack loop.
    /// </summary>
    protected bool _isSwinging;

    public string Name
    {
        get { return _name; }
        set { _name = value; }
    }
    public bool IsBoss { get { return _isBoss; } }

    /// <summary>
    /// Health after scaling, used as the full value of the health bar.
    /// </summary>
    protected float _startHealth;

    protected UIEnemyHealthBar _healthBar;

    /// <summary>
    /// Set on the first detection and never cleared here, so the chase setup runs once per enemy.
    /// </summary>
    private bool _isPursuing;

    private GameObject _player;

    /// <summary>
    /// One effect per damage type, spawned as children in Start; TakeDamage emits from the one
    /// matching the largest mitigated part of a hit.
    /// </summary>
    protected ParticleSystem _damageParticlesPhysical;
    protected ParticleSystem _damageParticlesBio;
    protected ParticleSystem _damageParticlesFire;
    protected ParticleSystem _damageParticlesOccult;

    private void Start()
    {
        if (_animations == null)
        {
            _animations = GetComponent<EnemyAnimations>();
        }
        // Path finding stays off until the player is detected.
        _pathFinder.enabled = false;
        _attackCollider.ON_TRIGGER_STAY += AttackTriggerStay;
        _attackCollider.ON_TRIGGER_EXIT += AttackTriggerExit;
        _detectionCollider.ON_TRIGGER_STAY += DetectionTriggerStay;
        // Subscribes to later weight changes and applies the current weight once now.
        PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED += OnBehaviourWeightChanged;
        OnBehaviourWeightChanged();
        // The factor is 1 + bosses killed + 3 × difficulty level; with 2 bosses killed at
        // difficulty 1 it is 6, so a base health of 1 becomes 6.
        _health *= (1 + PlayerData.Instance.Stats.BossesKilled + PlayerData.Instance.Stats.DifficultyLevel * 3);
        _physicalDamage *= (1 + PlayerData.Instance.Stats.BossesKilled + PlayerData.Instance.Stats.DifficultyLevel * 3);
        _occultDamage *= (1 + PlayerData.Instance.Stats.BossesKilled + PlayerData.Instance.Stats.DifficultyLevel * 3);
        _fireDamage *= (1 + PlayerData.Instance.Stats.BossesKilled + PlayerData.Instance.Stats.DifficultyLevel * 3);
        _bioDamage *= (1 + PlayerData.Instance.Stats.BossesKilled + PlayerData.Instance.Stats.DifficultyLevel * 3);
        _level = (1 + PlayerData.Instance.Stats.BossesKilled + PlayerData.Instance.Stats.DifficultyLevel * 3);
        // Taken after scaling, so the bar's full value matches the scaled health.
        _startHealth = _health;

        // Each effect is spawned with this transform as parent and then moved to its local origin,
        // so it follows the enemy and plays at its centre.
        GameObject damageParticlesPhysical = Instantiate(Resources.Load("Effects/takedamage_phys"), new Vector3(0f, 0f, 0f), Quaternion.identity, transform) as GameObject;
        damageParticlesPhysical.transform.localPosition = new Vector3(0f, 0f, 0f);
        _damageParticlesPhysical = damageParticlesPhysical.GetComponent<ParticleSystem>();

        GameObject damageParticlesFire = Instantiate(Resources.Load("Effects/takedamage_fire"), new Vector3(0f, 0f, 0f), Quaternion.identity, transform) as GameObject;
        damageParticlesFire.transform.localPosition = new Vector3(0f, 0f, 0f);
        _damageParticlesFire = damageParticlesFire.GetComponent<ParticleSystem>();

        GameObject damageParticlesOccult = Instantiate(Resources.Load("Effects/takedamage_occ"), new Vector3(0f, 0f, 0f), Quaternion.identity, transform) as GameObject;
        damageParticlesOccult.transform.localPosition = new Vector3(0f, 0f, 0f);
        _damageParticlesOccult = damageParticlesOccult.GetComponent<ParticleSystem>();

        GameObject damageParticlesBio = Instantiate(Resources.Load("Effects/takedamage_bio"), new Vector3(0f, 0f, 0f), Quaternion.identity, transform) as GameObject;
        damageParticlesBio.transform.localPosition = new Vector3(0f, 0f, 0f);
        _damageParticlesBio = damageParticlesBio.GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Pulls this type's weight from the player's behaviour data into the path finder; runs at
    /// start and on every weight change event.
    /// </summary>
    public void OnBehaviourWeightChanged()
    {
        _pathFinder.Weight = PlayerData.Instance.Behaviour.GetEnemyWeight(_type);
    }

    public void TakeDamage(Damage[] dmg, bool canMitigate = true)
    {
        // A dead enemy takes no more hits: no new health bar, stats or floating text.
        if (_isDead)
        {
            return;
        }

        // The raw total before resistances feeds the floating text and lets all-zero hits be
        // skipped.
        float totalMaxDmg = 0;
        foreach (Damage d in dmg)
        {
            totalMaxDmg += d.Value;
        }

        // A hit whose parts sum to zero changes nothing: no text, no stats and no health bar.
        if (totalMaxDmg == 0)
        {
            return;
        }

        float resValue = 0;
        float totalFinalDmg = 0;

        // Type of the largest mitigated part, which picks the particle effect and hit sound; ties
        // keep the earlier part, and PHYSICAL stands only until a part above zero is seen.
        float topDmg = 0;
        Damage.DamageType topDmgType = Damage.DamageType.PHYSICAL;

        foreach (Damage d in dmg)
        {
            switch (d.Type)
            {
                case Damage.DamageType.BIO:
                    {
                        resValue = _resBio;
                        break;
                    }

                case Damage.DamageType.FIRE:
                    {
                        resValue = _resFire;
                        break;
                    }

                case Damage.DamageType.OCCULT:
                    {
                        resValue = _resOccult;
                        break;
                    }

                case Damage.DamageType.PHYSICAL:
                    {
                        resValue = _resPhysical;
                        break;
                    }
            }

            // With canMitigate false, as for reflected thorns damage, each part counts in full;
            // otherwise Global.CalculateResistDamage combines it with the matching resistance.
            float finalDmg = canMitigate ? Global.CalculateResistDamage(d.Value, resValue) : d.Value;

            totalFinalDmg += finalDmg;

            if (finalDmg > topDmg)
            {
                topDmg = finalDmg;
                topDmgType = d.Type;
            }
        }

        if (totalFinalDmg > 0)
        {
            // Shows final (raw-reduced); a raw 10 mitigated to 7.4 reads "7 (10-3)", each figure
            // rounded on its own.
            string text = Mathf.Round(totalFinalDmg).ToString() + " (" + Mathf.Round(totalMaxDmg).ToString() + "-" + Mathf.Round(totalMaxDmg - totalFinalDmg).ToString() + ")";
            UIWorldCanvas.Instance.ShowFloatingText(text, transform.position + Vector3.up);
            
            // Stats are credited with at most the remaining health, so overkill is not counted: 8
            // damage on 5 health records 5.
            PlayerData.Instance.Stats.OnEnemyTookDamage((totalFinalDmg > _health) ? _health : totalFinalDmg);

            _health -= totalFinalDmg;
            switch (topDmgType)
            {
                case Damage.DamageType.PHYSICAL:
                {
                    _damageParticlesPhysical.Emit(Random.Range(5, 15));
                    _enemySfx.PlayHitPhysical();
                    break;
                }

                case Damage.DamageType.BIO:
                {
                    _damageParticlesBio.Emit(Random.Range(5, 15));
                    _enemySfx.PlayHitBio();
                    break;
                }

                case Damage.DamageType.FIRE:
                {
                    _damageParticlesFire.Emit(Random.Range(5, 15));
                    _enemySfx.PlayHitFire();
                    break;
                }
                
                case Damage.DamageType.OCCULT:
                    {
                        _damageParticlesOccult.Emit(Random.Range(5, 15));
                        _enemySfx.PlayHitOccult();
                        break;
                    }
            }
            
        }

        // Created on the first hit that passes the zero check, even if fully resisted; never again
        // after death, since dead enemies return at the top.
        if (_healthBar == null)
        {
            GameObject go = Instantiate(Resources.Load("Enemies/Enemy Health Bar") as GameObject, transform);
            // Satan's bar sits at a fixed offset above its origin; other enemies place it at
            // theirs.
            if (_isSatan)
            {
                go.transform.localPosition = new Vector3(0, 1.6f, -0.25f);
            }
            else
            {
                go.transform.localPosition = Vector3.zero;
            }
            
            _healthBar = go.GetComponentInChildren<UIEnemyHealthBar>();
        }

        // Health may already be zero or below here; Die then removes the bar.
        _healthBar.UpdateBar(_health, _startHealth);

        if (_health <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        if (_isDead)
        {
            return;
        }

        // The bar always exists here, because Die is called only from TakeDamage after the bar was
        // made.
        _healthBar.Remove();
        _healthBar = null;

        _isDead = true;
        _pathFinder.ResetCost();
        // Movement and tweens are halted before the component is disabled, so the body stops where
        // it died.
        _pathFinder.StopMovement();
        _pathFinder.StopITweens();
        _pathFinder.enabled = false;

        // Loot and experience use the level set in Start; level 6 awards 60 experience.
        LootRandomizer.RandomDrop(_level, _isBoss, _isSatan);

        PlayerData.Instance.Stats.AssignExperience(_level * 10);

        // Ends TimedDamage, ResumeChase and the immobilize timer, so no attack or chase resumes
        // after death.
        StopAllCoroutines();

        // With animations the body stays to play its death; without them the object is simply
        // deactivated.
        if (_animations != null)
        {
            _animations.LookAtPlayer = false;
            _animations.PlayDeath();
            _enemySfx.PlayDie();
            _animations.enabled = false;
        }
        else
        {
            gameObject.SetActive(false);
        }

        // Requires an AStar component on this same object.
        GetComponent<AStar>().enabled = false;
        _pathFinder.enabled = false;

        if (ON_DEATH != null)
        {
            ON_DEATH();
        }

        // Exactly one kill is reported; the Satan flag takes priority over the boss flag.
        if (_isSatan)
        {
            PlayerData.Instance.SatanKilled();
        }
        else if (_isBoss)
        {
            PlayerData.Instance.BossKilled();
        }
        else
        {
            PlayerData.Instance.MonsterKilled();
        }

        this.enabled = false;
    }

    public void AttackTriggerStay(Collider c)
    {
        if (IsDead)
        {
            return;
        }

        // Stay fires every physics step while overlapping, so this flag lets only the first
        // contact start the attack loop.
        if (_isAttacking)
        {
            return;
        }

        if (c.gameObject.tag == "Player Collider")
        {
            _isAttacking = true;

            _pathFinder.StopMovement();
            _pathFinder.HardStop();
            // Stopping by name first keeps at most one TimedDamage running; the by-name stop only
            // reaches coroutines started by name, as here.
            StopCoroutine("TimedDamage");
            StartCoroutine("TimedDamage");
        }
    }

    public void AttackTriggerExit(Collider c)
    {
        if (IsDead)
        {
            return;
        }

        if (c.gameObject.tag == "Player Collider")
        {
            // Each exit starts its own ResumeChase, which waits for any swing in progress.
            StartCoroutine(ResumeChase());
        }
    }

    private IEnumerator ResumeChase()
    {
        while (_isSwinging)
        {
            yield return 0;
        }
        // Cleared only after the swing, so a swing in progress finishes its animation before the
        // loop is stopped.
        _isAttacking = false;
        StopCoroutine("TimedDamage");
        _pathFinder.ResumeMovement();
        if (_animations != null)
        {
            _animations.PlayWalk();
            _enemySfx.PlayWalkLoop();
            _animations.LookAtPlayer = false;
        }
    }

    public void DetectionTriggerStay(Collider c)
    {
        if (IsDead)
        {
            return;
        }

        if (_isPursuing)
        {
            return;
        }

        if (_isAttacking)
        {
            return;
        }

        if (c.gameObject.tag == "Player Collider")
        {
            _isPursuing = true;

            _player = c.gameObject;

            // The path finder is enabled and given the scene's AStar tagged "Enemy AStar" and the
            // section centres, then handed speed and goal before its first step.
            _pathFinder.enabled = true;
            _pathFinder.AStarObject = GameObject.FindGameObjectWithTag("Enemy AStar").GetComponent<AStar>();
            _pathFinder.InitEnemy(LevelGenerator.Instance.AllSectionCenters());
            _pathFinder.MoveSpeed = _moveSpeed;
            // The goal is the player's grid cell at detection; PathMoveComplete refreshes it after
            // each finished move.
            _pathFinder.GoalPosition = LevelGenerator.WorldToGridOffset(c.transform.position);
            _pathFinder.MoveToNext();
            // Subscribed once, as _isPursuing blocks re-entry; OnDestroy removes it.
            _pathFinder.ON_MOVE_COMPLETE += PathMoveComplete;
            _enemySfx.PlayWalkLoop();           
        }
    }

    private IEnumerator TimedDamage()
    {
        _pathFinder.StopMovement();
        _enemySfx.StopAndReset();

        if (_animations != null)
        {
            _animations.LookAtPlayer = true;
        }

        // Runs until stopped by ResumeChase, Die or a restart in AttackTriggerStay; each pass
        // lasts _attackSpeed, or the animation length if that is longer, since a negative wait
        // ends at once.
        while (true)
        {
            if (!_immobilized)
            {
                // All four typed parts are sent each swing, zero ones included; BLUNT is never
                // dealt.
                Damage[] attacks = new Damage[]
                {
                    new Damage(Damage.DamageType.PHYSICAL, _physicalDamage),
                    new Damage(Damage.DamageType.FIRE, _fireDamage),
                    new Damage(Damage.DamageType.OCCULT, _occultDamage),
                    new Damage(Damage.DamageType.BIO, _bioDamage),
                };
                PlayerData.Instance.Stats.TakeDamage(attacks);

                // Thorns: with ThornsChance probability the same parts, scaled by ThornsDamage,
                // hit this enemy without resistances. The scaling comes after the player's
                // TakeDamage, so the player took the unscaled values, and a ThornsDamage of 0.5
                // turns 4 physical into 2.
                if (Random.value < PlayerData.Instance.Stats.ThornsChance)
                {
                    foreach (Damage d in attacks)
                    {
                        d.Value *= PlayerData.Instance.Stats.ThornsDamage;
                    }
                    TakeDamage(attacks, false);
                    // A reflection that kills this enemy ends the loop, so no attack follows its death.
                    if (_isDead)
                        yield break;
                }


                if (_animations != null)
                {
                    _animations.PlayAttack();
                }
            }

            // Without EnemyAnimations the swing wait is zero and the whole interval is spent idle.
            float attackAnimationTime = _animations ? _animations.CurrentAnimationDuration() : 0;
            _isSwinging = true;
            yield return new WaitForSeconds(attackAnimationTime);
            _isSwinging = false;
            if (_animations != null)
            {
                _animations.PlayIdle();
            }

            yield return new WaitForSeconds(_attackSpeed - attackAnimationTime);
        }
    }

    /// <summary>
    /// Re-aims the chase at the player's current cell whenever the path finder finishes a move;
    /// _player is set at detection before this handler is subscribed.
    /// </summary>
    private void PathMoveComplete()
    {
        _pathFinder.GoalPosition = LevelGenerator.WorldToGridOffset(_player.transform.position);
    }

    public void Immobilize(float duration)
    {
        Debug.Log("Immobilize called");
        if (_isDead)
        {
            return;
        }

        print("Immobilize");
        _immobilized = true;
        // IsPaused halts the path finder, while _immobilized stops the attacks in TimedDamage.
        _pathFinder.IsPaused = true;
        // A new hold restarts the timer, so the timer of an earlier hold cannot end it early.
        if (_immobilizedTimer != null)
        {
            StopCoroutine(_immobilizedTimer);
        }
        _immobilizedTimer = ImmobilizedDuration(duration);
        StartCoroutine(_immobilizedTimer);
    }

    private IEnumerator ImmobilizedDuration(float duration)
    {
        Debug.Log("ImmobilizedDuration: " + duration);
        yield return new WaitForSeconds(duration);
        if (!_isDead)
        {
            Debug.Log("ImmobilizedDuration: not dead");
            _immobilized = false;
            _pathFinder.IsPaused = false;
            // A chase stopped by the pause does not restart by itself.
            if (_isPursuing && !_isAttacking)
                _pathFinder.MoveToNext();
        }

        Debug.Log("ImmobilizedDuration: finished");
    }

    private void OnDestroy()
    {
        // Unsubscribing keeps these events from calling back into a destroyed enemy; only
        // PlayerData.Instance is checked for null first.
        _pathFinder.ON_MOVE_COMPLETE -= PathMoveComplete;
        _attackCollider.ON_TRIGGER_STAY -= AttackTriggerStay;
        _attackCollider.ON_TRIGGER_EXIT -= AttackTriggerExit;
        _detectionCollider.ON_TRIGGER_STAY -= DetectionTriggerStay;
        if (PlayerData.Instance != null)
        {
            PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED -= OnBehaviourWeightChanged;
        }
    }
}
