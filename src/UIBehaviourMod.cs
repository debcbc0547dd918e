/*
 * Runs the behaviour screen. Each time it is enabled it rebuilds the enemy and boss buttons from
 * PlayerData and hides the details popup. Clicking an unlocked button opens the popup, filled with
 * that enemy's stored behaviour and weapon values. The popup's change delegates call back here;
 * each writes the new value into a PlayerData.Behaviour array at the enemy's type index and sends
 * an analytics event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UIBehaviourMod : MonoBehaviour {

    [SerializeField]
    private UIBehaviourEnemyDetails _enemyDetailsPopup;

    [SerializeField]
    private Transform[] _enemySelectButtons;
    [SerializeField]
    private Transform[] _bossSelectButtons;
    private UIBehaviourEnemyButton _currentEnemy;

    private void OnEnable() {
        InitBehaviourElements();
        InitEnemyButtons();

        CloseEnemyDetailsPopup();
    }

    private void Start() {
        // Subscribed in Start and removed in OnDestroy, so popup changes are handled for this
        // object's whole life.
        _enemyDetailsPopup.ON_SLIDER_VALUE_CHANGED += OnSliderValueChanged;
        _enemyDetailsPopup.ON_SLIDER_VALUE_WEAPONS_CHANGED += OnSliderWeaponsChanged;
    }

    private void OnDestroy() {
        _enemyDetailsPopup.ON_SLIDER_VALUE_CHANGED -= OnSliderValueChanged;
        _enemyDetailsPopup.ON_SLIDER_VALUE_WEAPONS_CHANGED -= OnSliderWeaponsChanged;
    }
    
    private void InitBehaviourElements() {
        float[] sliders = PlayerData.Instance.Behaviour.BehaviourValues;
        EnemyDefinitions.EnemyType[] enemyTypes = PlayerData.Instance.Behaviour.BehaviourEnemies;
    }

    private void InitEnemyButtons() {
        List<int> unlockedEnemies = PlayerData.Instance.Stats.UnlockedEnemies;

        // There must be at least as many enemy buttons as unlocked enemies. The rest show locked.
        for (int i = 0; i < _enemySelectButtons.Length; i++ ) {
            // Locked slots receive prefab number 0, which is never loaded. With 3 unlocked enemies
            // and 5 buttons, buttons 0 to 2 show those types and buttons 3 and 4 show locked.
            _enemySelectButtons[i].GetComponent<UIBehaviourEnemyButton>().Init(this, i < unlockedEnemies.Count ? unlockedEnemies[i] : 0, i < unlockedEnemies.Count);
        }

        int[] bossSeeds = PlayerData.Instance.Stats.BossSeeds;
        // Shows every killed boss plus the next one; the rest show locked. Killed bosses are crossed
        // out, and there must be as many boss seeds as boss buttons.
        for (int i = 0; i < _bossSelectButtons.Length; i++) {
            UIBehaviourEnemyButton button = _bossSelectButtons[i].GetComponent<UIBehaviourEnemyButton>();
            // With two bosses killed, buttons 0 and 1 are unlocked and crossed, button 2 is
            // unlocked without a cross, and the rest are locked.
            button.Init(this, bossSeeds[i], i <= PlayerData.Instance.Stats.BossesKilled, true);

            if (i < PlayerData.Instance.Stats.BossesKilled ) {
                button.ShowCross(true);
            } else {
                button.ShowCross(false);
            }
        }
    }

    public void OpenEnemyDetailsPopup(UIBehaviourEnemyButton enemyButton) {
        if (!enemyButton.IsUnlocked) {
            return;
        }
        _currentEnemy = enemyButton;

        _enemyDetailsPopup.gameObject.SetActive(true);

        // Calls the button's own GetType, which returns the prefab number rather than
        // object.GetType.
        int enemyType = enemyButton.GetType();
        GameObject go = Resources.Load(enemyButton.EnemyPrefabPath) as GameObject;
        Enemy e = go.GetComponent<Enemy>();


        // The behaviour value comes from one table for every type. The weapon value comes from
        // separate boss and enemy tables, so the same number can hold different values in each.
        float behaviourValue = PlayerData.Instance.Behaviour.GetBehaviourValueByType(enemyType);
        float weaponsetValue;
        if (e.IsBoss) {
            weaponsetValue = PlayerData.Instance.Behaviour.GetWeaponsetBossesByType(enemyType);
        } else {
            weaponsetValue = PlayerData.Instance.Behaviour.GetWeaponsetByType(enemyType);
        }

        _enemyDetailsPopup.Init(e, enemyButton.GetIcon(), behaviourValue, weaponsetValue, e.IsBoss);
    }

    public void CloseEnemyDetailsPopup() {
        _enemyDetailsPopup.gameObject.SetActive(false);
    }

    private void OnSliderValueChanged(UIBehaviourEnemyDetails updatedElement) {
        Debug.Log("AI: " + updatedElement);

        // Reads the array, changes one slot and assigns the array back so the property setter
        // runs. Type 4 with Attack on sets slot 4 to 1; Type must be within the array's length.
        float[] sliders = PlayerData.Instance.Behaviour.BehaviourValues;
        Debug.Log("AI: "+ sliders);
        int index = updatedElement.Type;
        Debug.Log("AI: "+ updatedElement.Type);
        sliders[index] = updatedElement.SliderValue;
        PlayerData.Instance.Behaviour.BehaviourValues = sliders;

        Analytics.CustomEvent("AI behaviour changed");
    }

    private void OnSliderWeaponsChanged(UIBehaviourEnemyDetails updatedElement) {
        Analytics.CustomEvent("AI weapons changed");

        float[] arr;
        // A boss popup writes to the boss weapons array, which keeps it apart from an ordinary
        // enemy with the same type number.
        if (updatedElement.IsBoss) {
            arr = PlayerData.Instance.Behaviour.BehaviourWeaponsBosses;
        } else {
            arr = PlayerData.Instance.Behaviour.BehaviourWeapons;
        }
        
        int index = updatedElement.Type;
        arr[index] = updatedElement.SliderWeaponsValue;
        if (updatedElement.IsBoss) {
            PlayerData.Instance.Behaviour.BehaviourWeaponsBosses = arr;
        } else {
            PlayerData.Instance.Behaviour.BehaviourWeapons = arr;
        }
    }




}
