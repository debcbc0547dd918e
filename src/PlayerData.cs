/*
 * Loads, saves and holds the player's stats, skills, inventory and behaviour, and turns time spent
 * away from the game into rewards. On start it builds fresh component objects, asks
 * GooglePlayGamesWrapper for a cloud save and compares the result with a binary save on disk. If
 * they differ it lets the player choose which to use; otherwise it initializes from disk or
 * creates a new character. A polling coroutine keeps a server time, and CheckForIdleTime compares
 * it with the last saved timestamp to grant hourly timewarps and gold. A timewarp runs the game at
 * twenty times speed for a stored number of seconds. Most state changes, pauses and focus loss
 * lead to OnDoSave, which writes to both the cloud and the disk.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public class PlayerData : MonoBehaviour {
  /// <summary>
  /// Serializable so BinaryFormatter can write it to disk. The same object is also handed to the
  /// cloud wrapper. Timestamp holds the server time at which it was built.
  /// </summary>
  [Serializable]
  public class SaveDataStructure
  {
    public PlayerInventory.ValuesContainer InventoryValues;
    public PlayerStats.ValuesContainer StatsValues;
    public PlayerBehaviour.ValuesContainer BehaviourValues;
    public PlayerSkills.ValuesContainer SkillsValues;
    public int Version = 1;
    public long Timestamp;
  }
  
  public delegate void RefreshStats();
  public RefreshStats ON_SHOULD_REFRESH_STATS;

  public delegate void PlayerDataLoaded();
  public PlayerDataLoaded ON_PLAYER_DATA_LOADED;

  public delegate void TimeWarpStartedEvent();
  public TimeWarpStartedEvent ON_TIMEWARP_STARTED;

  public delegate void TimeWarpEndedEvent();
  public TimeWarpEndedEvent ON_TIMEWARP_ENDED;
  
  public delegate void BossKilledEvent();
  public BossKilledEvent ON_BOSS_KILLED;

  public delegate void SatanKilledEvent();
  public BossKilledEvent ON_SATAN_KILLED;

  public delegate void AboutToFightBossEvent();
  public AboutToFightBossEvent ON_BOSS_FIGHT_STARTING;
  private bool _aboutToFightBoss = false;

  /// <summary>
  /// The setter raises ON_BOSS_FIGHT_STARTING only when the value set is true. Setting true again
  /// raises it again; setting false raises nothing.
  /// </summary>
  public bool AboutToFightBoss 
  { 
    get
    {
      return _aboutToFightBoss;
    } 
    set
    {
      _aboutToFightBoss = value;
      if (value && ON_BOSS_FIGHT_STARTING != null)
      {
        ON_BOSS_FIGHT_STARTING();
      }
    }
  }

  /// <summary>
  /// -1 means no valid server time is known yet. UpdateServerTime sets it, and CheckForIdleTime
  /// resets it to force a fresh reading.
  /// </summary>
  int _serverTime = -1;
  /// <summary>
  /// Starts true so the server poll cannot overwrite the loaded _lastTimeStamp before the first
  /// idle check has used it.
  /// </summary>
  bool _isCheckingForIdleTime = true;
  /// <summary>
  /// Set only by InitPlayer. Until then GetDataStructure returns null, so no save is written.
  /// </summary>
  bool _isDataInitialized = false;

  public PlayerStats Stats
  {
    get
    {
      return _playerStats;
    }
    set
    {
      _playerStats = value;
    }
  }
  public PlayerInventory Inventory
  {
    get
    {
      return _playerInventory;
    }
    set
    {
      _playerInventory = value;
    }
  }
  public PlayerSkills Skills
  {
    get
    {
      return _playerSkills;
    }
    set
    {
      _playerSkills = value;
    }
  }
  public PlayerBehaviour Behaviour
  {
    get
    {
      return _playerBehaviour;
    }
    set
    {
      _playerBehaviour = value;
    }
  }

  private PlayerStats   _playerStats;
  private PlayerInventory _playerInventory;
  private PlayerSkills _playerSkills;
  private PlayerBehaviour _playerBehaviour;

  private ParticleSystem _damageParticlesPhysical;
  private ParticleSystem _damageParticlesFire;
  private ParticleSystem _damageParticlesBio;
  private ParticleSystem _damageParticlesOccult;

  /// <summary>
  /// Server time of the last known moment the player was in the game. It comes from the save, is
  /// advanced by each server poll outside idle checks, and is compared with the current server time
  /// to measure time away.
  /// </summary>
  private long _lastTimeStamp = 0;

  /// <summary>
  /// Set in Awake. If several instances wake, the last one wins.
  /// </summary>
  static public PlayerData Instance;
  void Awake()
  {
    Instance = this;
  }

  // Use this for initialization
  IEnumerator Start ()
  {
    yield return 0;
    // Resets any speed-up left over from a timewarp.
    Time.timeScale = 1f;

    // fire scripts in correct order and start loading
    OnApplicationPause(false);
    // Runs alongside the server-time poll. The idle check started above waits until loading has
    // set _isDataInitialized.
    StartCoroutine(LoadPlayerData());
    StartCoroutine(UpdateServerTime());
    yield return 0;
    yield return 0;

  }

  /// <summary>
  /// Polls the server every 3 seconds (scaled time) for as long as this object lives. The response
  /// text must parse as an int; any failure sets _serverTime back to -1. Outside an idle check each
  /// good reading also moves _lastTimeStamp forward, so the next idle check counts only time spent
  /// paused or away.
  /// </summary>
  IEnumerator UpdateServerTime()
  {
    while (true)
    {
      InGameUI.Instance.PrintDebugText("Waiting to check servertime");
      yield return new WaitForSeconds(3f);
      WWW www = new WWW ("http://www.gamestudio.example/cyborc/servertime.php");
      yield return www;
      try
      {
        _serverTime = int.Parse(www.text);

        if (!_isCheckingForIdleTime)
        {
          _lastTimeStamp = _serverTime;
        }

        InGameUI.Instance.PrintDebugText("Servertime received: " + _serverTime.ToString());
      }
      catch
      {
        InGameUI.Instance.PrintDebugText("Cannot get servertime");
        _serverTime = -1;
      }
      www.Dispose();
    }
  }

  /// <summary>
  /// Replaces all four components with new objects, so values from earlier runs are dropped. The
  /// handler is subscribed before the cloud load is requested, and the result arrives in
  /// OnLoadComplete.
  /// </summary>
  IEnumerator LoadPlayerData()
  {
    Debug.Log(":::::::::::::::::::: LoadPlayerData started");


    Stats       = new PlayerStats();
    Skills      = new PlayerSkills();
    Inventory   = new PlayerInventory();
    Behaviour   = new PlayerBehaviour();

    Skills.InitSkills();


    GooglePlayGamesWrapper.Instance.ON_LOAD_FINISHED += OnLoadComplete;
    InGameUI.Instance.PrintDebugText("Attempting load from cloud");
    GooglePlayGamesWrapper.Instance.LoadGameFromCloud();

    yield return 0;
  }
  
  /// <summary>
  /// Copies each container from the save into its component. OnItemsLoaded runs right after the
  /// inventory values are set. InitPlayer then finishes setup from those values.
  /// </summary>
  public void InitData(SaveDataStructure data)
  {
    Stats.Values            = data.StatsValues;
    Skills.Values           = data.SkillsValues;
    Inventory.Values        = data.InventoryValues;
    Inventory.OnItemsLoaded();

    Behaviour.Values        = data.BehaviourValues;
    _lastTimeStamp          = data.Timestamp;
    InitPlayer();
  }

  /// <summary>
  /// Shared last step for loaded and new characters. Health and battery are always refilled, so
  /// saved values for them are not restored.
  /// </summary>
  public void InitPlayer()
  {
    Stats.Init();
    Skills.AssignLoadedSkillPoints();
    Stats.SetHealthToMax();
    Stats.SetBatteryToMax();
    _isDataInitialized = true;
    InGameUI.Instance.PrintDebugText("Data initialized.");

    if (ON_PLAYER_DATA_LOADED != null)
    {
      ON_PLAYER_DATA_LOADED();
    }
  }

  /// <summary>
  /// The particle fields are set in OnLevelWasLoaded, so this must not fire before a non-Start
  /// scene has loaded. Random.Range with ints excludes the maximum, so it emits 5 to 14 particles.
  /// </summary>
  void OnHighDamage(Damage.DamageType type)
  {
    switch(type)
    {
    case Damage.DamageType.PHYSICAL:
      _damageParticlesPhysical.Emit(UnityEngine.Random.Range(5,15));
      break;
    case Damage.DamageType.BIO:
      _damageParticlesBio.Emit(UnityEngine.Random.Range(5,15));
      break;
    case Damage.DamageType.FIRE:
      _damageParticlesFire.Emit(UnityEngine.Random.Range(5,15));
      break;
    case Damage.DamageType.OCCULT:
      _damageParticlesOccult.Emit(UnityEngine.Random.Range(5,15));
      break;
    }

  }

  /// <summary>
  /// The handler is removed only on success. After a failed load it stays subscribed and runs again
  /// on the next load result.
  /// </summary>
  void OnLoadComplete(bool success, object data)
  {
    if (success)
    {
      GooglePlayGamesWrapper.Instance.ON_LOAD_FINISHED -=OnLoadComplete;
    }

    try
    {
      // data may be null. The resulting exception is caught, and null is logged instead.
      InGameUI.Instance.PrintDebugText("Load complete. Payload: " + data.ToString());
    }
    catch
    {
      InGameUI.Instance.PrintDebugText("Load complete. Payload: null");
    }

    SaveDataStructure cloudSaveData = null;
    try
    {
      cloudSaveData = data as SaveDataStructure;
    }
    catch
    {
      Debug.Log("Cannot cast data to SaveDataStructure.");
      InGameUI.Instance.PrintDebugText("Cannot cast data to SaveDataStructure");
    }

    InGameUI.Instance.PrintDebugText("Trying load from disk...");
    // Load returns null when the file is missing or cannot be deserialized.
    SaveDataStructure diskSaveData = Load(0, "gamedata") as SaveDataStructure;
    try
    {
      InGameUI.Instance.PrintDebugText("Disk load complete. Payload: " + diskSaveData.ToString());
    }
    catch
    {
      InGameUI.Instance.PrintDebugText("Disk load complete. Payload: null");
    }

    // Total experience is the only field compared. The player gets a choice when a cloud save
    // exists and either there is no disk save or the two differ in experience. In every other case
    // the disk save is used, even when it is null.
    if (cloudSaveData != null && (diskSaveData == null || cloudSaveData.StatsValues.TotalExperience != diskSaveData.StatsValues.TotalExperience))
    {
      InGameUI.Instance.PrintDebugText("Cloud and disk saves are different. Offer choice to user.");
      // The levels default to 0 when a save is missing, so the dialog can still show both options.
      int cloudLevel = 0;
      try
      {
        cloudLevel = cloudSaveData.StatsValues.CurrentLevel;  
      }
      catch
      {
        InGameUI.Instance.PrintDebugText("Cloud level data does not exist.");
      }
      int diskLevel = 0;
      try
      {
        diskLevel = diskSaveData.StatsValues.CurrentLevel;  
      }
      catch
      {
        InGameUI.Instance.PrintDebugText("Disk level data does not exist.");
      }

      // Both saves are kept until the player answers the dialog through PlayerChoseCloudLoad or
      // PlayerChoseDiskLoad.
      _lastLoadedCloudSave = cloudSaveData;
      _lastLoadedDiskSave  = diskSaveData;

      InGameUI.Instance.OpenCloudLoadDialog(cloudLevel, diskLevel);
      return;
    }

    PreInitData(diskSaveData);
  }

  private SaveDataStructure _lastLoadedCloudSave;
  private SaveDataStructure _lastLoadedDiskSave;

  public void PlayerChoseCloudLoad()
  {
    // Sets the ShownHint1 preference to 1 before applying the cloud save.
    PlayerPrefs.SetInt("ShownHint1", 1);
    PreInitData(_lastLoadedCloudSave);
  }
  public void PlayerChoseDiskLoad()
  {
    PreInitData(_lastLoadedDiskSave);
  }

  /// <summary>
  /// A null save, or the StartNewCharacter preference set to 1, creates a new character. The
  /// preference is cleared, and the new character is saved at once. A save that is not null but has
  /// null InventoryValues matches neither branch, so InitPlayer is not called.
  /// </summary>
  public void PreInitData(SaveDataStructure saveData)
  {
    InGameUI.Instance.PrintDebugText("PreInit savedata...");
    if (saveData == null || PlayerPrefs.GetInt("StartNewCharacter") == 1)
    {
      InGameUI.Instance.PrintDebugText("Savedata is null or deleted by user. Initializing new character...");
      Debug.Log("Create new character.");
      PlayerPrefs.SetInt("StartNewCharacter", 0);
      Stats.InitNewCharacter();
      Inventory.InitStarterItems();
      Behaviour.InitBehaviour();
      InitPlayer();
      OnDoSave();
    }
    else if (saveData != null && saveData.InventoryValues != null)
    {
      InGameUI.Instance.PrintDebugText("Savedata is valid. Initializing...");

      Debug.Log("Data is not null.");
      InitData(saveData);
    }
    
    // A positive WarptimeInUse was saved during a timewarp, so the warp resumes from its remaining
    // seconds.
    if (Stats.WarptimeInUse > 0)
    {
      StartCoroutine(TimeWarpSequence());
    }
    
    Debug.Log(":::::::::::::::::::: OnLoadComplete ended");
    
    // register all events
    Stats.ON_DUNGEON_LEVEL_CHANGED  += OnDungeonLevelChanged;
    // Handlers are attached only here, after initialization, so changes made during setup do not
    // each trigger a save.
    Stats.ON_HIGH_DAMAGE            += OnHighDamage;
    Stats.ON_EXPERIENCE_GAINED      += OnExperienceChanged;
    Stats.ON_HEALTH_CHANGED         += OnHealthChanged;
    Stats.ON_LEVELLED_UP            += OnLevelledUp;
    Stats.ON_STATPOINTS_CHANGED     += OnStatpointsChanged;
    Stats.ON_DO_SAVE                += OnDoSave;
    Skills.ON_SKILLPOINTS_CHANGED   += OnSkillpointsChanged;
    Inventory.ON_ADDED_TO_INVENTORY += OnAddedToInventory;
    Inventory.ON_EQUIPMENT_CHANGED  += OnEquipmentChanged;
    Inventory.ON_POTIONS_CHANGED    += OnPotionsChanged;
    Inventory.ON_GOLD_CHANGED       += OnGoldChanged;
    Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED += OnBehaviourWeightChanged;
  }


  /// <summary>
  /// Returns null until InitPlayer has run, so a pause or focus loss during loading writes nothing.
  /// The value containers are placed in the structure as they are. Timestamp is -1 if no server
  /// time is known.
  /// </summary>
  public SaveDataStructure GetDataStructure()
  {
    if (!_isDataInitialized || Stats == null || Skills == null || Inventory == null || Behaviour == null)
    {
      return null;
    }
    return new SaveDataStructure { StatsValues = Stats.Values, SkillsValues = Skills.Values, InventoryValues = Inventory.Values, BehaviourValues = Behaviour.Values, Timestamp = _serverTime};
  }

  public void OnDoSave()
  {
    SaveDataStructure data = GetDataStructure();
    
    try
    {
      InGameUI.Instance.PrintDebugText("Trying to save. Payload: " + data.ToString());
    }
    catch
    {
      InGameUI.Instance.PrintDebugText("Trying to save. Payload: null");
    }

    if (data == null)
    {
      return;
    }
    GooglePlayGamesWrapper.Instance.SaveGameToCloud(data);

    // Character 0 and the file name gamedata must match the Load call in OnLoadComplete.
    Save(data, 0, "gamedata");
  }

  void OnDestroy()
  {
    GooglePlayGamesWrapper.Instance.ON_LOAD_FINISHED -= OnLoadComplete;
    Stats.ON_DUNGEON_LEVEL_CHANGED   -= OnDungeonLevelChanged;
    Stats.ON_EXPERIENCE_GAINED     -= OnExperienceChanged;
    Stats.ON_HEALTH_CHANGED        -= OnHealthChanged;
    Stats.ON_LEVELLED_UP           -= OnLevelledUp;
    Stats.ON_STATPOINTS_CHANGED    -= OnStatpointsChanged;
    Stats.ON_DO_SAVE               -= OnDoSave;
    Stats.ON_HIGH_DAMAGE           -= OnHighDamage;


    Skills.ON_SKILLPOINTS_CHANGED  -= OnSkillpointsChanged;

    Inventory.ON_ADDED_TO_INVENTORY-= OnAddedToInventory;
    Inventory.ON_EQUIPMENT_CHANGED -= OnEquipmentChanged;
    Inventory.ON_POTIONS_CHANGED   -= OnPotionsChanged;
    Inventory.ON_GOLD_CHANGED      -= OnGoldChanged;

    Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED -= OnBehaviourWeightChanged;
  }

  /// <summary>
  /// Runs Stats.OnLevelWasLoaded in every scene except the one named Start. It then attaches four
  /// damage particle prefabs 0.5 units above the object tagged Player Collider, and one of them is
  /// stored per damage type for OnHighDamage.
  /// </summary>
  void OnLevelWasLoaded()
  {
    if (SceneManager.GetActiveScene().name != "Start")
    {
      Stats.OnLevelWasLoaded();

      Transform parentTransform = GameObject.FindGameObjectWithTag("Player Collider").transform;
      
      GameObject particleSystem = Instantiate(Resources.Load("Effects/takedamage_phys"), 
                                                          new Vector3(0f,0f,0f),
                                                          Quaternion.identity,
                                                          parentTransform) as GameObject;
      particleSystem.transform.localPosition = new Vector3(0f,0.5f,0f);
      _damageParticlesPhysical = particleSystem.GetComponent<ParticleSystem>();

      particleSystem = Instantiate(Resources.Load("Effects/takedamage_fire"), 
                                                          new Vector3(0f,0f,0f),
                                                          Quaternion.identity,
                                                          parentTransform) as GameObject;
      particleSystem.transform.localPosition = new Vector3(0f,0.5f,0f);
      _damageParticlesFire = particleSystem.GetComponent<ParticleSystem>();

      particleSystem = Instantiate(Resources.Load("Effects/takedamage_occ"), 
                                                          new Vector3(0f,0f,0f),
                                                          Quaternion.identity,
                                                          parentTransform) as GameObject;
      particleSystem.transform.localPosition = new Vector3(0f,0.5f,0f);
      _damageParticlesOccult = particleSystem.GetComponent<ParticleSystem>();

      particleSystem = Instantiate(Resources.Load("Effects/takedamage_bio"), 
                                                          new Vector3(0f,0f,0f),
                                                          Quaternion.identity,
                                                          parentTransform) as GameObject;
      particleSystem.transform.localPosition = new Vector3(0f,0.5f,0f);
      _damageParticlesBio = particleSystem.GetComponent<ParticleSystem>();


    }
  }

	public void OnDeathRestart()
	{
    Debug.Log("DeathRestart");

    // Passing true only triggers a save.
    OnApplicationPause(true);
	}

  public void MonsterKilled()
  {
    Stats.MonstersKilled++;
  }

  /// <summary>
  /// Ends a pending boss fight, counts the kill and resets dungeon progress and the boss unlock. It
  /// then reports the kill count to analytics, notifies listeners and saves.
  /// </summary>
  public void BossKilled()
  {
    Instance.AboutToFightBoss = false;
    Stats.BossesKilled++;
    Stats.DungeonLevel = 0;
    Stats.HighestDungeonLevel = 0;
    Stats.BossUnlocked = false;
    UnityEngine.Analytics.Analytics.CustomEvent("Bosses killed", new Dictionary<string, object>
        {
                { "amount", Stats.BossesKilled }
        });

    if(ON_BOSS_KILLED != null)
    {
      ON_BOSS_KILLED();
    }

    OnDoSave();
  }

  /// <summary>
  /// Unlike BossKilled, this raises the difficulty, resets the boss count to 0 and picks a new
  /// enemy seed before saving.
  /// </summary>
  public void SatanKilled()
  {
    Debug.Log("SATAN KILLED!!!!!");
    Instance.AboutToFightBoss = false;
    Stats.DungeonLevel = 0;
    Stats.HighestDungeonLevel = 0;
    Stats.DifficultyLevel++;
    Stats.BossesKilled = 0;
    Stats.BossUnlocked = false;
    Stats.SetEnemySeed();

    UnityEngine.Analytics.Analytics.CustomEvent("Satahns killed", new Dictionary<string, object>
        {
                { "amount", Stats.DifficultyLevel }
        });

    if(ON_SATAN_KILLED != null)
    {
      ON_SATAN_KILLED();
    }
    
    OnDoSave();
  }

  /// <summary>
  /// Losing focus is treated as a pause (save). Gaining focus restarts the idle check.
  /// </summary>
  void OnApplicationFocus(bool hasFocus)
  {
    OnApplicationPause(!hasFocus);
  }

	void OnApplicationPause( bool paused )
	{
    if (paused)
    {
      // save
      OnDoSave();
    }
    else
    {
      // The coroutine is started by name, so it can be stopped by name. Stopping it first keeps
      // only one check running.
      StopCoroutine("CheckForIdleTime");
      StartCoroutine("CheckForIdleTime");
    }

	}

  /// <summary>
  /// Waits for loaded data, then discards any old server time and waits for a new reading. It also
  /// waits for any running timewarp to finish. While _isCheckingForIdleTime is true the poll leaves
  /// _lastTimeStamp alone, so the stored timestamp survives until the difference is taken.
  /// </summary>
  IEnumerator CheckForIdleTime()
  {
    InGameUI.Instance.PrintDebugText("Checking idle time");
    _isCheckingForIdleTime = true;

    while (!_isDataInitialized)
    {
      yield return 0;
    }
    yield return 0;
    yield return new WaitForSeconds(1f);
    _serverTime = -1;
    InGameUI.Instance.PrintDebugText("Idle time: waiting for server");

    while(_serverTime == -1)
    {
      yield return new WaitForSeconds(1f);
    }
    InGameUI.Instance.PrintDebugText("Idle time: got server time ");

    while (Stats.IsTimewarping)
    {
      yield return new WaitForSeconds(0.5f);
      InGameUI.Instance.PrintDebugText("Is timewarping");
    }

    
    _isCheckingForIdleTime = false;

    // With no usable timestamp (0 or -1), time away is taken as zero.
    if (_lastTimeStamp <= 0)
    {
      _lastTimeStamp = _serverTime;
    }

    InGameUI.Instance.PrintDebugText("Timer difference: " + ((int)(_serverTime-_lastTimeStamp)).ToString());
    InGameUI.Instance.PrintDebugText("Stats.WarpTime: " + Stats.WarpTime.ToString());
    InGameUI.Instance.PrintDebugText("current/last: " + _serverTime.ToString() + "/" + _lastTimeStamp.ToString());
    int diff = (int)(_serverTime-_lastTimeStamp);
    _lastTimeStamp = _serverTime;
    if (diff > 0)
    {
      InGameUI.Instance.PrintDebugText("Current time is more than the last!");
      // Every full 3600 seconds gives one timewarp, and leftover seconds carry over in WarpTime.
      // Example: diff 7500 and WarpTime 200 give 7700, which is 2 timewarps with 500 seconds kept.
      int amtOfTimewarps = (diff+Stats.WarpTime) / 3600;
      Stats.WarpTime = (diff+Stats.WarpTime) % 3600;
      InGameUI.Instance.PrintDebugText("Stats.WarpTime changed: " + Stats.WarpTime.ToString());
      if (amtOfTimewarps > 0)
      {
        // Gold is 10 per hour, capped at 100, and uses the count before the timewarp cap below. So
        // 2 hours still pay 20 gold even when fewer warps fit.
        int goldValue = amtOfTimewarps;
        if (goldValue > 10)
        {
          goldValue = 10;
        }
        goldValue *= 10;
        Inventory.Gold += goldValue;
        bool playerHasMax = false;
        // Example: AmtTimewarps 4, MaxTimewarps 5 and 2 earned gives 6 > 5, so only 1 is added and
        // the cap message is shown. The later clamp keeps the count from going negative if the
        // stored amount is already above the maximum.
        if (Stats.AmtTimewarps + amtOfTimewarps > Stats.MaxTimewarps)
        {
          amtOfTimewarps = Stats.MaxTimewarps-Stats.AmtTimewarps;
          playerHasMax = true;
        }

        if (amtOfTimewarps < 0)
        {
          amtOfTimewarps = 0;
        }


        Stats.AmtTimewarps += amtOfTimewarps;
        OnDoSave();
        string text = string.Empty;
        if (playerHasMax)
        {
          text = "The cyborc has earned you timewarps and coins while you were away, but you cannot have any more timewarps! Use up some to receive more.";
        }
        else
        {
          string hourType = amtOfTimewarps > 1 ? "hours" : "hour";
          string twType   = amtOfTimewarps > 1 ? "timewarps" : "timewarp";
          text = "You have been away for " + amtOfTimewarps.ToString() + " " + hourType + " and the cyborc has earned you " + amtOfTimewarps.ToString() + " " + twType + " and " + goldValue.ToString() + " coins!";
        }
        InGameUI.Instance.OpenDialog(text);
        
      }
    }
    else
    {
      InGameUI.Instance.PrintDebugText("Currenttime lower than last");
    }

    
    

  }

  /// <summary>
  /// After a one-frame wait, resumes a saved timewarp without spending a new one.
  /// </summary>
  IEnumerator DelayedTimewarpContinue()
  {
    yield return 0;
    if (Stats.WarptimeInUse > 0)
    {
      Debug.Log ("start timewarp (continue)");
      StartTimewarp(true);
    }

  }


  void Update()
  {
    if (Input.GetKeyDown(KeyCode.T))
    {
      // Pressing T sets WarpTime and starts a warp sequence, which uses whatever WarptimeInUse
      // currently holds.
      Stats.WarpTime = 999999999;
      StartCoroutine(TimeWarpSequence());
    }
  }
  
/// <summary>
/// Without doContinue, one stored timewarp is spent for 720 seconds of warp; with none left, it
/// returns. With doContinue, the current WarptimeInUse is used. The save comes before the warp so
/// the spent timewarp is stored.
/// </summary>
public void StartTimewarp(bool doContinue = false)
  {
    if (!doContinue && Instance.Stats.AmtTimewarps > 0)
    {
      Instance.Stats.AmtTimewarps--;
      Stats.WarptimeInUse = 720f;
    }
    else if (!doContinue)
    {
      return;
    }
    OnDoSave();
    StartCoroutine(TimeWarpSequence());
  }

  /// <summary>
  /// Time.deltaTime is scaled by timeScale, so at 20x speed 720 warp seconds pass in about 36 real
  /// seconds. WarptimeInUse is updated every frame, so a save made mid-warp stores the remaining
  /// seconds.
  /// </summary>
  IEnumerator TimeWarpSequence()
  {
    if (ON_TIMEWARP_STARTED != null)
    {
      ON_TIMEWARP_STARTED();
    }
    float floatTime = Stats.WarptimeInUse; 
    Time.timeScale = 20f;
    Stats.IsTimewarping = true;
    while (floatTime > 0f)
    {
      floatTime -= Time.deltaTime;
      Stats.WarptimeInUse = floatTime;

      yield return 0;
    }
    Time.timeScale = 1f;
    Stats.IsTimewarping = false;
    OnDoSave();

    if (ON_TIMEWARP_ENDED != null)
    {
      ON_TIMEWARP_ENDED();
    }
  }

  /// <summary>
  /// These handlers ignore their arguments; each change just triggers a full save.
  /// </summary>
  void OnDungeonLevelChanged(int lvl)
  {
    OnDoSave();
  }
  void OnExperienceChanged(int g, int c, int n)
  {
    OnDoSave();
  }
  void OnHealthChanged(float c, float m)
  {
    OnDoSave();
  }
  void OnLevelledUp(int lvl)
  {
    OnDoSave();
  }
  void OnStatpointsChanged(int up)
  {
    OnDoSave();
  }
  void OnAddedToInventory(InventoryItem item)
  {
    OnDoSave();
  }
  void OnEquipmentChanged()
  {
    OnDoSave();
  }
  void OnSkillpointsChanged(int up)
  {
    OnDoSave();
  }
  void OnBehaviourWeightChanged()
  {
    OnDoSave();
  }
  void OnPotionsChanged(int health, int battery)
  {
    OnDoSave();
  }
  void OnGoldChanged()
  {
    OnDoSave();
  }

  /// <summary>
  /// Writes under persistentDataPath/characterId/filename and creates the folder if it is missing.
  /// </summary>
  static void Save(object data, int characterId, string filename)
  {
    BinaryFormatter bf = new BinaryFormatter();

    InGameUI.Instance.PrintDebugText("Attempting disk save...");
    if (!System.IO.Directory.Exists(Application.persistentDataPath + "/" + characterId.ToString()))
    {
      System.IO.Directory.CreateDirectory(Application.persistentDataPath + "/" + characterId.ToString());
      InGameUI.Instance.PrintDebugText("Create directory");
    }

    FileStream file;
    if (!File.Exists(Application.persistentDataPath + "/" + characterId.ToString() + "/" + filename))
    {
      InGameUI.Instance.PrintDebugText("Create new file");
      file = new FileStream(Application.persistentDataPath + "/" + characterId.ToString() + "/" + filename, FileMode.Create);
    }
    else
    {
      InGameUI.Instance.PrintDebugText("Overwrite old file");
      file = File.Open(Application.persistentDataPath + "/" + characterId.ToString() + "/" + filename, FileMode.Open);
    }
    bf.Serialize(file, data);
    file.Close();
  }

  /// <summary>
  /// Returns null when the file is missing. The stream is closed in finally on both success and
  /// failure.
  /// </summary>
  static object Load(int characterId, string filename)
  {

    if (File.Exists(Application.persistentDataPath + "/" + characterId.ToString() + "/" + filename))
    {
      BinaryFormatter bf = new BinaryFormatter();
      FileStream file = File.Open(Application.persistentDataPath + "/" + characterId.ToString() + "/" + filename, FileMode.Open);
      try
      {
        return bf.Deserialize(file);
      }
      catch
      {
        // a corrupt or truncated save counts as no save
        return null;
      }
      finally
      {
        file.Close();
      }
    }
    return null;
  }

  /// <summary>
  /// Raises ON_SHOULD_REFRESH_STATS before the wait and again after the callback. It must be run
  /// with StartCoroutine. WaitForSeconds uses scaled time, so during a timewarp the delay passes 20
  /// times faster in real time.
  /// </summary>
  public IEnumerator DelayedCallback(float time, Action function)
  {
    if (ON_SHOULD_REFRESH_STATS != null)
    {
      ON_SHOULD_REFRESH_STATS();
    }
    yield return new WaitForSeconds(time);
    function();
    print ("Delayed callback called!");

    if (ON_SHOULD_REFRESH_STATS != null)
    {
      ON_SHOULD_REFRESH_STATS();
    }
  }

}
