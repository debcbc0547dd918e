/*
 * Runs an in-game shop that is paid for with gold. Each Buy method checks the price through
 * CanAfford, then reuses one confirmation dialog and stores the matching Do method in
 * _callbackFunction. PermissionGranted runs that stored callback and hides the dialog, so gold is
 * deducted only after confirmation. When gold is short, CanAfford turns the same dialog into a
 * message with the "no" button hidden and clears the callback. The coin label subscribes to gold
 * changes only once player data has loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// In game shop showing items to buy with ingame currency
/// </summary>
public class UIShop : MonoBehaviour 
{
    [SerializeField]
    private GameObject _permissionDialog;

    [SerializeField]
    private GameObject _permissionButtonNo;

    [SerializeField]
    private Text _permissionText;

    [SerializeField]
    private Text _coinText;

    /// <summary>
    /// Purchase to run on confirmation; null while the dialog shows the not-enough-coins message,
    /// so confirming then only closes it.
    /// </summary>
    protected CallbackType _callbackFunction;

    // Callback types for shop buy confirmation dialog
    public delegate void CallbackType();

    void Start() 
    {
        // Hide shop by default
        this.gameObject.SetActive(false);
  
        PlayerData.Instance.ON_PLAYER_DATA_LOADED += OnDataReady;
    }

    /// <summary>
    /// Removing a handler that was never added leaves a C# event unchanged, so this is harmless if
    /// data never loaded.
    /// </summary>
    void OnDestroy() 
    {
        PlayerData.Instance.Inventory.ON_GOLD_CHANGED -= UpdateCoinsText;
        PlayerData.Instance.ON_PLAYER_DATA_LOADED -= OnDataReady;
    }

    private void OnDataReady() 
    {
        PlayerData.Instance.Inventory.ON_GOLD_CHANGED += UpdateCoinsText;
        UpdateCoinsText();
    }

    void OnEnable()
    {
    }

    // Update coins amount
    private void UpdateCoinsText() 
    {
        _coinText.text = PlayerData.Instance.Inventory.Gold.ToString();
    }
    
    /// <summary>
    /// Runs the pending purchase, if any, before hiding the dialog.
    /// </summary>
    public void PermissionGranted() 
    {
        Debug.Log("Permission granted");
        if (_callbackFunction != null)  
        {
            _callbackFunction();
        }
        _permissionDialog.SetActive(false);
    }

    public void PermissionDenied() 
    {
        Debug.Log("Permission denied");
        _permissionDialog.SetActive(false);
    }   

    /// <summary>
    /// Adds gold directly, with no price check or confirmation dialog.
    /// </summary>
    public void BuyGold(int amount)
    {
        PlayerData.Instance.Inventory.Gold += amount;
    }

	public void BuyBandaids()
	{
		// Example: with 20 gold, CanAfford(25) fails and shows the not-enough-coins message, so no
		// purchase is queued.
		if (!CanAfford(25)) 
        {
			return;
		}

		_permissionDialog.SetActive(true);
		// Re-shown because an earlier failed CanAfford call may have hidden the "no" button.
		_permissionButtonNo.SetActive(true);
		_permissionText.text = "Buy 1 band-aid for 25 coins?";
		_callbackFunction = DoBuyBandaids;
	}

    public void BuyTimewarps()
    {
        if (!CanAfford(100))
        {
            return;
        }

        _permissionDialog.SetActive(true);
        _permissionButtonNo.SetActive(true);
        _permissionText.text = "Buy 1 time warp for 100 coins?";
        _callbackFunction = DoBuyTimewarps;
    }

    public void BuyReset()
    {
        if (!CanAfford(500))
        {
            return;
        }

        _permissionDialog.SetActive(true);
        _permissionButtonNo.SetActive(true);
        _permissionText.text = "Buy skill reset for 500 coins?";
        _callbackFunction = DoBuyReset;
    }

    /// <summary>
    /// The price is affordable when gold is equal to or above it: 25 gold buys a 25-coin band-aid
    /// and leaves 0.
    /// </summary>
    private bool CanAfford(int gold)
    {
        if (PlayerData.Instance.Inventory.Gold < gold)
        {
            // can't afford, need more coins
            _permissionDialog.SetActive(true);
            _permissionText.text = "You need more coins to buy this!";
            _permissionButtonNo.SetActive(false);
            _callbackFunction = null;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Deducts the same 25 that BuyBandaids checked, then grants the item and logs an analytics
    /// event.
    /// </summary>
    private void DoBuyBandaids()
    {
        Debug.Log("DO buy bandaids.");
        // Update gameplay
        PlayerData.Instance.Inventory.Gold -= 25;
        PlayerData.Instance.Inventory.BuyHealthPotions();

        // Send analytics
        Analytics.CustomEvent("Shop: band-aid bought");
    }

    private void DoBuyTimewarps()
    {
        PlayerData.Instance.Inventory.Gold -= 100;
        PlayerData.Instance.Stats.BuyTimewarps();

        // Send analytics
        Analytics.CustomEvent("Shop: time warp bought");
    }

    private void DoBuyReset()
    {
        PlayerData.Instance.Inventory.Gold -= 500;
        PlayerData.Instance.Skills.ResetPoints();

        // Send analytics
        Analytics.CustomEvent("Shop: skill reset bought");
    }
}
