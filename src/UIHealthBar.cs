/*
 * Keeps this Image's fill at the player's current health over real max health, refreshed on every
 * health-change event and once at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHealthBar : MonoBehaviour {

	private Image _healthBar;

	// Use this for initialization
	void Start () {
		_healthBar = GetComponent<Image> ();

		PlayerData.Instance.Stats.ON_HEALTH_CHANGED += UpdateBar;
		UpdateBar (0, 0);
	}

	private void OnDestroy () {
		PlayerData.Instance.Stats.ON_HEALTH_CHANGED -= UpdateBar;
	}

	private void UpdateBar (float curHealth, float maxHealth) {
		// The event's arguments are ignored; the ratio is reread from the stats, so the start call
		// with zeros still shows the true value.
		_healthBar.fillAmount = PlayerData.Instance.Stats.CurrentHealth / PlayerData.Instance.Stats.RealMaxHealth;
	}
}
