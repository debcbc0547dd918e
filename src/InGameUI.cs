/*
 * Drives the in-game HUD and the menu screens layered over it, reading all values from the
 * PlayerData singleton. Start waits for the first player-data load. OnDataReady then subscribes
 * handlers to stat, skill, inventory and time-warp events, and each handler refreshes only the
 * widgets it touches. UpdateAll redraws everything; it runs on every later load, on dungeon-level
 * changes and after screens close. Announcements pass through a short queue that one coroutine
 * drains at a time, and dialogs pause the game through Game.Instance. Each of the four screen
 * openers calls CloseAll first, so at most one of those screens is shown over the shared
 * background.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;

public class InGameUI : MonoBehaviour {

	public Text _debugLog;
	public GameObject _cloudLoadDialog;
	public Text _cloudCloudText;
	public Text _cloudDiskText;

	public GameObject _coinsIcon;

	public GameObject _mainMenuCanvas;
	public GameObject _shopCanvas;
	public GameObject _blackoutPanel;

	/// <summary>
	/// Messages waiting for the announcer. Index 0 is the one on screen and is removed only after
	/// its animation ends, so Count includes the message being shown.
	/// </summary>
	private List<string> _announcerQueue = new List<string>();

	public Text _announcerText;
	public Image _xpBar;

	public Image _highestDungeonBar;
	public Image _bossBar;

	public Text _dungeonLevel;
	public Text _characterLevel;

	public GameObject _healthPotionsContainer;
	public Text _healthPotionsText;
	public Text _coinsText;
	public GameObject _timewarpContainer;
	public Text _timewarpText;
	public Image _timewarpBar;

	public Image _bandaidCooldownOverlay; // LEGACY used for health potion for now!

	public GameObject _fightBossButton;

	public GameObject _warpTimeContainer;

	public GameObject _statsConfigObject;

	public GameObject _inventoryObject;
	public GameObject _behaviourObject;
	public GameObject _skillsObject;
	public GameObject _boostsObject;   

	public GameObject _plusSignSkills;
	public GameObject _plusSignInventory;
	public GameObject _plusSignBehavior;
	public GameObject _plusSignBoosts;

	public GameObject _fadeOutPanel;

	/// <summary>
	/// UpdateSkillButtons fills these from the front, one button per learned active skill, so there
	/// must be at least as many entries as such skills.
	/// </summary>
	public UIUseSkillButton[] _useSkillButtons;

	public GameObject _uiBackground;
	public GameObject _uiCloseButton;

	public GameObject _dialogContainer;
	public Text _dialogText;
	
	/// <summary>
	/// Set in Awake, so other scripts can reach the HUD from their own Start; a second InGameUI
	/// would replace it.
	/// </summary>
	public static InGameUI Instance;

	void Awake() {
		Instance = this;
	}

	void Start() {
		// All HUD setup waits until OnDataReady runs on this event.
		PlayerData.Instance.ON_PLAYER_DATA_LOADED += OnDataReady;
	}
	
	void OnDataReady() {
		// Runs on the first load only; a later load reaches UpdateAll, subscribed below.
		PlayerData.Instance.ON_PLAYER_DATA_LOADED -= OnDataReady;
		PlayerData.Instance.Stats.ON_LEVELLED_UP += LevelledUp;
		PlayerData.Instance.Stats.ON_EXPERIENCE_GAINED += ExperienceGained;
		PlayerData.Instance.Stats.ON_DUNGEON_LEVEL_CHANGED += OnDungeonLevelChanged;
		PlayerData.Instance.Skills.ON_SKILLPOINTS_CHANGED += UpdatePlusSignSkills;
		PlayerData.Instance.Inventory.ON_POTIONS_CHANGED += UpdatePotionCount;
		PlayerData.Instance.Inventory.ON_GOLD_CHANGED += HandleOnGoldChanged;
		PlayerData.Instance.Stats.ON_WARPTIME_CHANGED += UpdateWarptimeText;
		PlayerData.Instance.ON_TIMEWARP_STARTED += StartTimeWarp;
		PlayerData.Instance.ON_TIMEWARP_ENDED += StopTimeWarp;
		// Subscribed so that any later load redraws the whole HUD; for this first load UpdateAll
		// is called directly below.
		PlayerData.Instance.ON_PLAYER_DATA_LOADED += UpdateAll;
		PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED += OnEquipmentChanged;
		PlayerData.Instance.Stats.ON_ENEMY_UNLOCKED += OnEnemyUnlocked;
		
		// Starts the timer that lifts the blackout and may show the first-run hint.
		StartCoroutine(HideBlackoutPanel());
		
		UpdateAll();

	}
	#region CLOUD LOAD DIALOG
	public void PrintDebugText(string txt) {
		if (_debugLog == null) {
			return;
		}
		if (!_debugLog.IsActive()) {
			return;
		}
		// Keeps at most the first 50 characters, so a 70-character message loses its last 20. New
		// lines are prepended, so the newest entry sits on top.
		var len = Mathf.Min(50, txt.Length);
		txt = txt.Substring(0, len);
		_debugLog.text = txt + "\n" + "> "+_debugLog.text;
	}
	#endregion

	/// <summary>
	/// Shows the level stored in each save so the player can choose; the dialog stays open until
	/// UseCloudGame or UseDiskGame hides it.
	/// </summary>
	public void OpenCloudLoadDialog(int cloudLevel, int diskLevel) {
		PrintDebugText("Open cloud load dialog: "+cloudLevel+", "+diskLevel);
		_cloudLoadDialog.SetActive(true);
		_cloudCloudText.text = "Load cloud\nlvl "+cloudLevel;
		_cloudDiskText.text = "Load disk\nlvl "+diskLevel;
	}
	
	public void UseCloudGame() {
		Debug.Log("Use cloud game" );
		_cloudLoadDialog.SetActive(false);
		PlayerData.Instance.PlayerChoseCloudLoad();
	}
	
	public void UseDiskGame() {
		Debug.Log("Use disk game" );
		_cloudLoadDialog.SetActive(false);
		PlayerData.Instance.PlayerChoseDiskLoad();
	}

	void HandleOnGoldChanged() {

		_coinsText.text = PlayerData.Instance.Inventory.Gold.ToString();
		// When the time scale is at or below 0.1, only the number updates and the icon pulse is
		// skipped.
		if (Time.timeScale <= 0.1f) {
			return;
		}

		// A pulse starts only when no tween is running on the icon, so rapid gold changes don't
		// stack scale animations.
		if (iTween.Count(_coinsIcon) == 0) {
			// ScaleFrom sets the icon to double size and shrinks it back to its current scale over
			// a third of a second.
			iTween.ScaleFrom(_coinsIcon, new Vector3(2,2,2), 0.33f);
		}

	}

	public void OpenShop () {
		_shopCanvas.SetActive(true);
	}

	public void CloseShop () {
		_shopCanvas.SetActive(false);
	}

	/// <summary>
	/// Waits a frame, 3.1 seconds and another frame before hiding the blackout. WaitForSeconds uses
	/// scaled time, so a paused game stretches this wait.
	/// </summary>
	IEnumerator HideBlackoutPanel() {
		yield return 0;
		yield return new WaitForSeconds(3.1f);
		yield return 0;

		_blackoutPanel.SetActive(false);

		// The hint is shown when the key is missing or holds 0. The flag is written before the
		// dialog opens, so the hint appears only once even if the game quits during it.
		if (PlayerPrefs.HasKey("ShownHint1")) {
			if (PlayerPrefs.GetInt("ShownHint1") != 0) {
				yield break;
			}
		}

		PlayerPrefs.SetInt("ShownHint1", 1);

		OpenDialog("You will find Satahn on dungeon level 66.6! Get there ASAP and slay him to pieces. On your way there you will encounter evil boss demons on every 13th level. These must be defeated before you can take on Satahn!");

	}

	/// <summary>
	/// Unsubscribes from the load event hooked up in Start and every event hooked up in
	/// OnDataReady. If OnDataReady has not run, the removals after the first do nothing.
	/// </summary>
	void OnDestroy() {
		PlayerData.Instance.ON_PLAYER_DATA_LOADED -= OnDataReady;
		PlayerData.Instance.Stats.ON_LEVELLED_UP -= LevelledUp;
		PlayerData.Instance.Stats.ON_EXPERIENCE_GAINED -= ExperienceGained;
		PlayerData.Instance.Stats.ON_DUNGEON_LEVEL_CHANGED -= OnDungeonLevelChanged;
		PlayerData.Instance.Skills.ON_SKILLPOINTS_CHANGED -= UpdatePlusSignSkills;
		PlayerData.Instance.ON_PLAYER_DATA_LOADED -= UpdateAll;
		PlayerData.Instance.Inventory.ON_POTIONS_CHANGED -= UpdatePotionCount;
		PlayerData.Instance.Stats.ON_WARPTIME_CHANGED -= UpdateWarptimeText;
		PlayerData.Instance.ON_TIMEWARP_STARTED -= StartTimeWarp;
		PlayerData.Instance.ON_TIMEWARP_ENDED -= StopTimeWarp;
		PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED -= OnEquipmentChanged;
		PlayerData.Instance.Stats.ON_ENEMY_UNLOCKED -= OnEnemyUnlocked;
		PlayerData.Instance.Inventory.ON_GOLD_CHANGED -= HandleOnGoldChanged;
	}
	

	public void OpenMainMenu() {
		_mainMenuCanvas.SetActive(true);
		
	}

	public void OpenDialog(string dialogText) {
		// Passes false so the fade panel appears even during a time warp.
		FadeOutAll(false);
		_dialogContainer.SetActive(true);
		_dialogText.text = dialogText;
		// The game stays paused until CloseDialog clears the flag.
		Game.Instance.Pause = true;
	}

	public void CloseDialog() {
		FadeInAll(false);
		_dialogContainer.SetActive(false);
		Game.Instance.Pause = false;
	}
	
	public void FadeOutAll(bool ignoreIfTimewarping = true) {
		// With the default true, nothing happens while time-warping, which leaves the panel to
		// StartTimeWarp and StopTimeWarp.
		if (ignoreIfTimewarping && PlayerData.Instance.Stats.IsTimewarping) {
			return;
		}
		
		_fadeOutPanel.SetActive(true);
	}
	
	public void FadeInAll(bool ignoreIfTimewarping = true) {
		if (ignoreIfTimewarping && PlayerData.Instance.Stats.IsTimewarping) {
			return;
		}
		_fadeOutPanel.SetActive(false);
	}
	
	public void UseTimewarp() {
		CloseAll();
		PlayerData.Instance.StartTimewarp(false);
	}

	void OnLevelWasLoaded() {


	}

	#region ANNOUNCER

	public bool AnyScreenIsOpen() {
		// The boosts screen is not counted here.
		return _inventoryObject.activeSelf || _statsConfigObject.activeSelf || _skillsObject.activeSelf || _behaviourObject.activeSelf;
	}

	public void ShowAnnouncerText(string txt) {
		// Messages sent during a time warp are dropped, not queued.
		if (PlayerData.Instance.Stats.IsTimewarping) {
			return;
		}

		// Rejects new text once four messages are held (one showing and three waiting), so the
		// queue never grows past four.
		if (_announcerQueue.Count > 3) {
			return;
		}

		_announcerQueue.Add(txt);
		
		if (_announcerText != null) {
			// A coroutine starts only when the text object is inactive. A running coroutine keeps
			// it active until the queue empties, so new messages join that run instead of starting
			// a second one.
			if (!_announcerText.gameObject.activeSelf) {
				StartCoroutine(AnimatedAnnouncerText());
			}
		}		
	}

	/// <summary>
	/// Types each message one character per step, holds it for 2 seconds, then deletes it from the
	/// front. Each 0.005-second wait lasts at least one frame.
	/// </summary>
	IEnumerator AnimatedAnnouncerText() {

		_announcerText.gameObject.SetActive(true);

		while (_announcerQueue.Count > 0) {			

			_announcerText.text = string.Empty;
			for (int i = 0; i < _announcerQueue[0].Length; i++) {
				_announcerText.text += _announcerQueue[0][i];
				yield return new WaitForSeconds(0.005f);
			}
			
			yield return new WaitForSeconds(2.0f);

			for (int i = 0; i < _announcerQueue[0].Length; i++) {
				// The loop runs exactly Length times, so the text is empty when the next message
				// starts.
				_announcerText.text = _announcerText.text.Remove(0,1);
				yield return new WaitForSeconds(0.005f);
			}


			_announcerQueue.RemoveAt(0);
			
		}

		_announcerText.gameObject.SetActive(false);

	}

	#endregion

	#region UPDATING

	void UpdateAll() {
		_plusSignSkills.SetActive(PlayerData.Instance.Skills.UnusedSkillPoints > 0);
		_plusSignInventory.SetActive(PlayerData.Instance.Inventory.HasNewItems);
		_plusSignBehavior.SetActive(PlayerData.Instance.Stats.HasNewEnemy);

		_xpBar.fillAmount = (float) PlayerData.Instance.Stats.CurrentExperience / (float) PlayerData.Instance.Stats.ExperienceForNextLevel;
		// Progress toward the next boss: dungeon level 6 with an interval of 13 fills about 0.46.
		// The highest-level bar below uses the same divisor.
		_bossBar.fillAmount = (float) PlayerData.Instance.Stats.DungeonLevel / (float) PlayerData.Instance.Stats.BossInterval;
		_highestDungeonBar.fillAmount = (float) PlayerData.Instance.Stats.HighestDungeonLevel / (float) PlayerData.Instance.Stats.BossInterval;

		// Adds the intervals already cleared, and shows difficulty counting from one: DungeonLevel
		// 5, two bosses killed and an interval of 13 give "31 (1)" at DifficultyLevel 0.
		_dungeonLevel.text = (PlayerData.Instance.Stats.DungeonLevel + (PlayerData.Instance.Stats.BossesKilled*PlayerData.Instance.Stats.BossInterval)).ToString() + " (" + (PlayerData.Instance.Stats.DifficultyLevel+1).ToString()+")";
		_characterLevel.text = PlayerData.Instance.Stats.CurrentLevel.ToString();

		UpdatePotionCount();
				
		UpdateSkillButtons();

		_coinsText.text = PlayerData.Instance.Inventory.Gold.ToString();

		_fightBossButton.SetActive(PlayerData.Instance.Stats.BossUnlocked);

		// A pending boss fight overrides the normal view: it hides the boss and warp controls,
		// shows the boss's own level and fills the boss bar.
		if (PlayerData.Instance.AboutToFightBoss) {
			_fightBossButton.SetActive(false);
			_timewarpContainer.SetActive(false);

			// After four kills the label is fixed at 66.6. Otherwise it is interval × (kills + 1),
			// so two kills with an interval of 13 show 39.
			if (PlayerData.Instance.Stats.BossesKilled == 4) {
				_dungeonLevel.text = "66.6" + " (" + (PlayerData.Instance.Stats.DifficultyLevel+1).ToString()+")";
			} else {
				_dungeonLevel.text = ((PlayerData.Instance.Stats.BossInterval * (1 + PlayerData.Instance.Stats.BossesKilled))).ToString() + " (" + (PlayerData.Instance.Stats.DifficultyLevel+1).ToString()+")";
			}
			
			_bossBar.fillAmount = 1.0f;
		}

		UpdateTimewarp();

	}

	void OnEnemyUnlocked() {
		_plusSignBehavior.SetActive(true);
	}

	void UpdateTimewarp() {
		if (PlayerData.Instance.AboutToFightBoss) {
			_timewarpContainer.SetActive(false);
		} else {
			_timewarpContainer.SetActive(true);
			// Shows the number of time warps available.
			_timewarpText.text = PlayerData.Instance.Stats.AmtTimewarps.ToString();
		}
	}

	void OnEquipmentChanged() {
		_coinsText.text = PlayerData.Instance.Inventory.Gold.ToString();

		_plusSignInventory.SetActive(PlayerData.Instance.Inventory.HasNewItems);
	}

	void UpdateSkillButtons() {
		// Clears every button first so a skill that no longer qualifies leaves no stale button.
		foreach (UIUseSkillButton button in _useSkillButtons) {
			button.RemoveSkill();
		}

		Skill[] skills = PlayerData.Instance.Skills.ActiveSkills;
		int counter = 0;

		for (int i = 0; i < skills.Length; i++) {
			Skill s = skills[i];
			// Only learned (level above zero), non-passive skills get a button, packed in order.
			// For skills [passive, A level 2, B level 0, C level 1], A goes on button 0 and C on
			// button 1.
			if (s.CurrentLevel > 0 && !s.IsPassive) {
				_useSkillButtons[counter].AssignSkill(s);
				counter++;
			}
		}
	}

	void EnableBackground() {
		_uiBackground.SetActive(true);
		_uiCloseButton.SetActive(true);
	}
	
	void DisableBackground() {
		_uiBackground.SetActive(false);
		_uiCloseButton.SetActive(false);
	}

	void StartTimeWarp() {
		_warpTimeContainer.SetActive(true);
		// Shows the fade panel directly, bypassing the time-warp check in FadeOutAll.
		_fadeOutPanel.SetActive(true);
	}

	void StopTimeWarp() {
		_warpTimeContainer.SetActive(false);
		_fadeOutPanel.SetActive(false);
	}

	void UpdateWarptimeText(int warptime) {
		UpdateTimewarp();
		// The fill is warptime / 720, so 360 fills half the bar.
		_timewarpBar.fillAmount = ((float)warptime) / 720f;
	}

	/// <summary>
	/// Reads the count from the inventory, and the defaulted parameters let UpdateAll call it with
	/// no arguments.
	/// </summary>
	void UpdatePotionCount(int health = 0, int battery = 0) {
		_healthPotionsContainer.SetActive(true);
		_healthPotionsText.text = PlayerData.Instance.Inventory.HealthPotions.ToString();
	}

	void UpdatePlusSignSkills(int unusedPoints) {
		_plusSignSkills.SetActive(unusedPoints > 0);
		// Refreshed so that a newly learned active skill gets a button.
		UpdateSkillButtons();
	}

	void OnDungeonLevelChanged(int newDungeonLevel) {
		// Does a full redraw because the dungeon level feeds the labels, the bars and the boss
		// button.
		UpdateAll();
	}

	void LevelledUp(int newLevel) {
		_characterLevel.text = newLevel.ToString();

		Vector3 playerColliderPos = GameObject.FindGameObjectWithTag ("Player Collider").transform.position;

		// Goes through the announcer queue, so the message is dropped during a warp or when the
		// queue is full.
		Instance.ShowAnnouncerText("Level up");
	}

	void ExperienceGained(int xpGained, int curXp, int xpForLevel) {
		// Uses the values the event passes in: 150 of 600 fills 0.25.
		_xpBar.fillAmount = (float) curXp / (float) xpForLevel;
	}
	#endregion

	#region BUTTON FUNCTIONS
	public void CloseAll() {
		// Leaving an open inventory counts as having seen its new items.
		if (_inventoryObject.gameObject.activeSelf) {
			_plusSignInventory.SetActive(false);
			PlayerData.Instance.Inventory.HasNewItems = false;
		}

		CloseInventory();
		CloseStatsConfig();
		CloseNeuralNet();
		CloseSkills();

		DisableBackground();

		// Redraws so that changes made on the closed screens show on the HUD.
		UpdateAll();
	}

	public void DrinkHealthPotion() {
		// Does nothing during the 10-second cooldown or when no potions are left.
		if (_bandaidCooldown) {
			return;
		}

		if (PlayerData.Instance.Inventory.HealthPotions < 1) {
			return;
		}

		PlayerData.Instance.Inventory.HealthPotions--;
		PlayerData.Instance.Stats.DrinkHealthPotion();

		StartCoroutine(BandaidCooldown());
	}

	/// <summary>
	/// True while BandaidCooldown is running; blocks DrinkHealthPotion.
	/// </summary>
	bool _bandaidCooldown = false;

	IEnumerator BandaidCooldown() {
		_bandaidCooldown = true;
		float cd = 10f;
		// Counts down with scaled frame time. The overlay runs from 1 toward 0, so after 2.5
		// seconds it reads 0.75.
		while (cd > 0) {
			cd -= Time.deltaTime;
			_bandaidCooldownOverlay.fillAmount = cd/10f;
			yield return 0;
		}

		_bandaidCooldown = false;
	}



	public void FightBoss() {
		_fightBossButton.SetActive(false);

		// UpdateAll reads this flag to hide the boss and warp controls and to show the boss's
		// level.
		PlayerData.Instance.AboutToFightBoss = true;
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void OpenStatsConfig() {
		// CloseAll also turns the background off and runs UpdateAll; EnableBackground then turns
		// the background back on.
		CloseAll();

		_statsConfigObject.SetActive(true);
		EnableBackground();
		// Zooms the camera in while a screen is open; each Close method zooms it back out.
		CameraControls.Instance.Zoom(true);
	}

	public void CloseStatsConfig() {
		_statsConfigObject.SetActive(false);
		if (CameraControls.Instance != null) {
			CameraControls.Instance.Zoom(false);
		}
	}

	public void OpenInventory() {
		CloseAll();

		_inventoryObject.SetActive(true);

		EnableBackground();

		_plusSignInventory.SetActive(false);
		PlayerData.Instance.Inventory.HasNewItems = false;

		CameraControls.Instance.Zoom(true);
	}

	public void CloseInventory() {
		if (_inventoryObject.gameObject.activeSelf) {
			_plusSignInventory.SetActive(false);
			PlayerData.Instance.Inventory.HasNewItems = false;
		}
		

		_inventoryObject.SetActive(false);
		if (CameraControls.Instance != null) {
			CameraControls.Instance.Zoom(false);
		}
	}

	public void OpenNeuralNet() {
		CloseAll();

		_behaviourObject.SetActive(true);

		EnableBackground();
		// The assignment both clears HasNewEnemy and passes false to SetActive, hiding the plus
		// sign.
		_plusSignBehavior.SetActive(PlayerData.Instance.Stats.HasNewEnemy = false);

		CameraControls.Instance.Zoom(true);
	}

	public void CloseNeuralNet() {
		_behaviourObject.SetActive(false);
		if (CameraControls.Instance != null) {
			CameraControls.Instance.Zoom(false);
		}
	}

	public void OpenSkills() {
		CloseAll();

		_skillsObject.SetActive(true);

		EnableBackground();

		CameraControls.Instance.Zoom(true);
	}

	public void CloseSkills() {
		_skillsObject.SetActive(false);
		if (CameraControls.Instance != null) {
			CameraControls.Instance.Zoom(false);
		}
	}
	#endregion
}
