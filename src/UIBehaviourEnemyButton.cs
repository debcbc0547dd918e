/*
 * One enemy or boss slot on the behaviour screen. UIBehaviourMod calls Init, which sets the prefab
 * path, the icon and the lock state and stores the owner. A click is forwarded to that owner only
 * when the slot is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBehaviourEnemyButton : MonoBehaviour {
    [SerializeField]
    private string _enemyPrefabPath;
    [SerializeField]
    private Image _iconImage;

    [SerializeField]
    private GameObject _cross;
    
    private int _enemyType;
    private UIBehaviourMod _uiBehaviour;
    private bool _isUnlocked;

    public bool IsUnlocked {
        get {
            return _isUnlocked;
        }
    }

    public string EnemyPrefabPath {
        get {
            return _enemyPrefabPath;
        }
    }

    private void Start() {
        GetComponent<Button>().onClick.AddListener(() => {
            ButtonClicked();
        });
    }

    private void ButtonClicked() {
        if (_isUnlocked) {
            _uiBehaviour.OpenEnemyDetailsPopup(this);
        }
    }

    public void ShowCross(bool show) {
        _cross.SetActive(show);
    }

    public void Init(UIBehaviourMod uiBehaviour, int prefabNumber, bool unlocked, bool isBoss = false) {
        if (isBoss) {
            // Paths point into Resources: boss 2 becomes "Enemies/Bosses/2" and enemy 2 becomes
            // "Enemies/2".
            _enemyPrefabPath = "Enemies/Bosses/"+prefabNumber;
        } else {
            _enemyPrefabPath = "Enemies/"+prefabNumber;
        }
        

        if (unlocked) {
            // Only unlocked slots load the prefab, to take its Enemy icon; locked slots share a
            // single locked sprite.
            GameObject go = Resources.Load(_enemyPrefabPath) as GameObject;
            Enemy enemy = go.GetComponent<Enemy>();

            _iconImage.sprite = enemy.IconImage;
        } else {
            _iconImage.sprite = Resources.Load<Sprite>("Enemy Icons/locked");
        }

        _enemyType = prefabNumber;

        _uiBehaviour = uiBehaviour;

        _isUnlocked = unlocked;
    }

    /// <summary>
    /// Returns the prefab number passed to Init, which UIBehaviourMod uses as the enemy type.
    /// </summary>
    public int GetType() {
        return _enemyType;
    }
	public Sprite GetIcon() {
        return _iconImage.sprite;
    }
}
