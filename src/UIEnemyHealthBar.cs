/*
 * Sets an Image's fill to current over maximum health, so 30 of 120 gives 0.25; Remove destroys
 * the bar's grandparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIEnemyHealthBar : MonoBehaviour {

    private Image _healthBar;

	// Use this for initialization
	void Start () {
        _healthBar = GetComponent<Image>();
    }

    public void UpdateBar(float curHealth, float maxHealth) {
        // UpdateBar can run before Start, so the Image is also fetched here.
        if (_healthBar == null) {
            _healthBar = GetComponent<Image>();
        }

        _healthBar.fillAmount = curHealth / maxHealth;
    }

    public void Remove() {
        Destroy(transform.parent.parent.gameObject);
    }

}
