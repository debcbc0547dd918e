/*
 * Keeps the player's on-screen equipment models in step with the inventory, and carries out equip
 * and unequip requests only when inventory space allows. Start subscribes UpdateItems to the
 * inventory's equipment-changed event, and a level load also calls it; each run destroys every
 * spawned model and respawns them from the active weapon set and the torso item. The Equip and
 * Unequip methods change only the inventory state through PlayerData.Instance.Inventory. Each of
 * them checks HasInventorySpace for the items it would displace, and shows an announcer message
 * instead of acting when there is no room. Arm pieces found inside a spawned model are moved under
 * separate arm transforms, whose rest positions are captured in Start.
 */
using UnityEngine;

public class PlayerEquip : MonoBehaviour
{

	#region Singleton

	/// <summary>
	/// Assigned in Awake, so it is null until this component has woken, and a second PlayerEquip
	/// would overwrite it.
	/// </summary>
	public static PlayerEquip Instance;

	private void Awake()
	{
		Instance = this;
	}

	#endregion

	[SerializeField] private Transform _leftHandPoint;
	[SerializeField] private Transform _rightHandPoint;
	[SerializeField] private Transform _torsoPoint;

	/// <summary>
	/// Receive the l_arm and r_arm children taken out of a spawned model, so those pieces follow
	/// these transforms rather than the item's mount point.
	/// </summary>
	[SerializeField] private Transform _rightArmParent;
	[SerializeField] private Transform _leftArmParent;

	private GameObject _leftHandInstance;
	private GameObject _rightHandInstance;
	private GameObject _torsoInstance;

	/// <summary>
	/// Arm pieces detached from their item model: after reparenting they are no longer destroyed
	/// along with that model, so UpdateItems destroys them separately.
	/// </summary>
	private GameObject _rightArmInstance;
	private GameObject _leftArmInstance;

	/// <summary>
	/// Rest local positions of the arm parents, read once in Start and reapplied briefly while an
	/// arm piece is attached.
	/// </summary>
	private Vector3 _leftArmStartPosition;
	private Vector3 _rightArmStartPosition;

	void Start()
	{
		_leftArmStartPosition = _leftArmParent.transform.localPosition;
		_rightArmStartPosition = _rightArmParent.transform.localPosition;

		// Needs PlayerData.Instance to exist by Start; the matching removal in OnDestroy stops the
		// inventory from calling back into a destroyed component.
		PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED += UpdateItems;
	}

	private void OnDestroy()
	{
		PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED -= UpdateItems;
	}

	private void OnLevelWasLoaded(int level)
	{
		UpdateItems();
	}

	public void UpdateItems()
	{
		// Every model is cleared first, so a slot whose item is now null ends up empty, because
		// EquipItem returns without spawning anything for it.
		Destroy(_leftHandInstance);
		Destroy(_rightHandInstance);
		Destroy(_torsoInstance);

		Destroy(_leftArmInstance);
		Destroy(_rightArmInstance);

		// Hand items come from the secondary set when IsUsingSecondaryWeapons is set, and from the
		// primary set otherwise; the torso has a single slot.
		var leftItem = PlayerData.Instance.Inventory.IsUsingSecondaryWeapons ?
			PlayerData.Instance.Inventory.GetLeftHandItemSecondary() :
			PlayerData.Instance.Inventory.GetLeftHandItem();

		var rightItem = PlayerData.Instance.Inventory.IsUsingSecondaryWeapons ?
			PlayerData.Instance.Inventory.GetRightHandItemSecondary() :
			PlayerData.Instance.Inventory.GetRightHandItem();


		// Order matters for the arms: left hand, then right hand, then torso, so if several models
		// carry an arm piece, the torso's is the one tracked in the arm fields.
		EquipItem(leftItem, _leftHandPoint, ref _leftHandInstance);
		EquipItem(rightItem, _rightHandPoint, ref _rightHandInstance);
		EquipItem(PlayerData.Instance.Inventory.GetTorsoItem(), _torsoPoint, ref _torsoInstance);
	}

	private void EquipItem(InventoryItem item, Transform place, ref GameObject instance)
	{
		if (item == null) return;

		if (instance != null)
		{
			Destroy(instance);
			instance = null;
		}

		// The prefab is loaded by name from a Resources Items folder; the as cast yields null for
		// an asset that is not a GameObject.
		instance = Instantiate(Resources.Load("Items/" + item.ResourceModel) as GameObject);

		// The world position is set before parenting so the model lands on the mount point; the
		// local rotation is then reset and turned 180 degrees about Z, and the scale is forced to
		// 1 relative to the mount.
		instance.transform.position = place.position;
		instance.transform.parent = place;
		instance.transform.localRotation = Quaternion.identity;
		instance.transform.Rotate(new Vector3(0, 0, 180));
		instance.transform.localScale = new Vector3(1, 1, 1);

		//torso separation
		var l_arm = instance.transform.Find("l_arm");
		// Transform.Find with a plain name looks only at direct children, so only top-level pieces
		// named exactly l_arm or r_arm are split off, from any item model, not just the torso.
		var r_arm = instance.transform.Find("r_arm");

		if (l_arm != null)
		{
			// Overwrites any earlier tracked left arm, so an arm piece from an earlier item in the
			// same refresh is no longer referenced here.
			_leftArmInstance = l_arm.gameObject;

			// The parent's current offset is saved and it is put back to its rest position while
			// the arm is attached at its origin with no rotation; the saved offset is then
			// restored, and the arm moves with it.
			var pos = _leftArmParent.localPosition;
			_leftArmParent.localPosition = _leftArmStartPosition;

			l_arm.parent = _leftArmParent;
			l_arm.localPosition = Vector3.zero;
			_leftArmParent.localPosition = pos;
			l_arm.localRotation = Quaternion.identity;
		}

		if (r_arm != null)
		{
			_rightArmInstance = r_arm.gameObject;

			var pos = _rightArmParent.localPosition;
			_rightArmParent.localPosition = _rightArmStartPosition;

			r_arm.parent = _rightArmParent;
			r_arm.localPosition = Vector3.zero;
			_rightArmParent.localPosition = pos;
			r_arm.localRotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// These forward to the inventory; the model refresh arrives afterwards through the
	/// equipment-changed event.
	/// </summary>
	private void EquipLeftHand(InventoryItem item)
	{
		PlayerData.Instance.Inventory.EquipLeftHand(item);
	}

	private void EquipRightHand(InventoryItem item)
	{
		PlayerData.Instance.Inventory.EquipRightHand(item);
	}

	private void EquipTorso(InventoryItem item)
	{
		PlayerData.Instance.Inventory.EquipTorso(item);
	}

	public void EquipPrimaryMainhand(InventoryItem item)
	{
		if (item.Type != InventoryItem.ItemType.WEAPON)
			return;

		// Stops when the item is already equipped somewhere and freeing it found no space.
		if (!UnequipIfAlreadyEquippedItem(item)) return;

		if (item.Hands == 2)
		{
			if (
				PlayerData.Instance.Inventory.RightHandItem != null ||
				PlayerData.Instance.Inventory.LeftHandItem != null
				)
			{
				// A two-hander displaces both hands. For example, a sword in the right hand and a
				// shield in the left need 2 free spaces, while either one alone needs 1.
				int count = (PlayerData.Instance.Inventory.RightHandItem != null && PlayerData.Instance.Inventory.LeftHandItem != null) ? 2 : 1;

				if (PlayerData.Instance.Inventory.HasInventorySpace(count))
				{
					PlayerData.Instance.Inventory.Unequip(PlayerData.Instance.Inventory.RightHandItem);
					PlayerData.Instance.Inventory.Unequip(PlayerData.Instance.Inventory.LeftHandItem);
					EquipRightHand(item);
				}
				else
				{
					InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				}
			}
			else
			{
				EquipRightHand(item);
			}
		}
		else
		{
			// A one-hander replaces only the right hand and leaves the left-hand item in place.
			if (PlayerData.Instance.Inventory.RightHandItem != null)
			{
				if (PlayerData.Instance.Inventory.HasInventorySpace(1))
				{
					PlayerData.Instance.Inventory.Unequip(PlayerData.Instance.Inventory.RightHandItem);
					EquipRightHand(item);
				}
				else
				{
					InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				}
					
			}
			else
			{
				EquipRightHand(item);
			}
				

		}
	}

	public void EquipPrimaryOffhand(InventoryItem item)
	{
		if (item.Type != InventoryItem.ItemType.WEAPON && item.Type != InventoryItem.ItemType.SHIELD)
			return;

		if (!UnequipIfAlreadyEquippedItem(item)) return;

		// An off-hand item cannot sit beside a two-hander, so the two-hander is removed first.
		if (PlayerData.Instance.Inventory.HasTwohanderEquipped())
		{
			// Only the two-hander, which sits in the right hand, is removed, so one free space is
			// enough.
			if (PlayerData.Instance.Inventory.HasInventorySpace(1))
			{
				PlayerData.Instance.Inventory.Unequip(PlayerData.Instance.Inventory.RightHandItem);
				EquipLeftHand(item);
			}
			else
			{
				InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
			}
		}
		else
		{
			if (PlayerData.Instance.Inventory.LeftHandItem != null)
			{
				if (PlayerData.Instance.Inventory.HasInventorySpace(1))
				{
					PlayerData.Instance.Inventory.Unequip(PlayerData.Instance.Inventory.LeftHandItem);
					EquipLeftHand(item);
				}
				else
				{
					InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				}
			}
			else
			{
				EquipLeftHand(item);
			}

		}
	}

	public void EquipPrimaryArmor(InventoryItem item)
	{
		// Unlike the weapon paths, this does not first free the same item from another slot.
		if (item.Type != InventoryItem.ItemType.ARMOR)
			return;

		if (PlayerData.Instance.Inventory.TorsoItem != null)
		{
			if (PlayerData.Instance.Inventory.HasInventorySpace(1))
			{
				PlayerData.Instance.Inventory.Unequip(PlayerData.Instance.Inventory.TorsoItem);
				EquipTorso(item);
			}
			else
			{
				InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
			}
		}
		else
		{
			EquipTorso(item);
		}

	}

	/// <summary>
	/// Returns true when the item was not equipped or was freed into the inventory, and false with
	/// a message when no space exists. Primary slots are checked before secondary ones, and
	/// implants go through UnequipImplant.
	/// </summary>
	public bool UnequipIfAlreadyEquippedItem(InventoryItem item)
	{
		if (PlayerData.Instance.Inventory.IsEquippedPrimary(item))
		{
			if (PlayerData.Instance.Inventory.HasInventorySpace(1))
			{
				if (item.Type == InventoryItem.ItemType.IMPLANT)
				{
					PlayerData.Instance.Inventory.UnequipImplant(item);
				}
				else
				{
					PlayerData.Instance.Inventory.Unequip(item);
				}
			}
			else
			{
				InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				return false;
			}

		}
		else if (PlayerData.Instance.Inventory.IsEquippedSecondary(item))
		{
			if (PlayerData.Instance.Inventory.HasInventorySpace(1))
			{
				PlayerData.Instance.Inventory.UnassignSecondary(item);
			}
			else
			{
				InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Same rules as EquipPrimaryMainhand, applied to the secondary weapon slots, which are cleared
	/// with UnassignSecondary.
	/// </summary>
	public void EquipSidearmMainhand(InventoryItem item)
	{
		if (item.Type != InventoryItem.ItemType.WEAPON)
			return;

		if (!UnequipIfAlreadyEquippedItem(item)) return;

		if (item.Hands == 2)
		{
			if (
				PlayerData.Instance.Inventory.RightHandItemSecondary != null ||
				PlayerData.Instance.Inventory.LeftHandItemSecondary != null
			   )
			{
				var count = (PlayerData.Instance.Inventory.RightHandItemSecondary != null &&
				    PlayerData.Instance.Inventory.LeftHandItemSecondary != null) ? 2 : 1;

				if (PlayerData.Instance.Inventory.HasInventorySpace(count))
				{
					PlayerData.Instance.Inventory.UnassignSecondary(PlayerData.Instance.Inventory.RightHandItemSecondary);
					PlayerData.Instance.Inventory.UnassignSecondary(PlayerData.Instance.Inventory.LeftHandItemSecondary);
					PlayerData.Instance.Inventory.EquipRightHandSecondary(item);
				}
				else
				{
					InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				}

			}
			else
			{
				PlayerData.Instance.Inventory.EquipRightHandSecondary(item);
			}
		}
		else
		{
			if (PlayerData.Instance.Inventory.RightHandItemSecondary != null)
			{
				if (PlayerData.Instance.Inventory.HasInventorySpace(1))
				{
					PlayerData.Instance.Inventory.UnassignSecondary(PlayerData.Instance.Inventory.RightHandItemSecondary);
					PlayerData.Instance.Inventory.EquipRightHandSecondary(item);
				}
				else
				{
					InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				}

			}
			else
			{
				PlayerData.Instance.Inventory.EquipRightHandSecondary(item);
			}


		}
	}

	public void EquipSidearmOffhand(InventoryItem item)
	{
		if (item.Type != InventoryItem.ItemType.WEAPON && item.Type != InventoryItem.ItemType.SHIELD)
			return;

		if (!UnequipIfAlreadyEquippedItem(item)) return;

		if (PlayerData.Instance.Inventory.HasTwohanderEquippedSecondary())
		{
			if (PlayerData.Instance.Inventory.HasInventorySpace(1))
			{
				PlayerData.Instance.Inventory.Unequip(PlayerData.Instance.Inventory.RightHandItemSecondary);
				PlayerData.Instance.Inventory.EquipLeftHandSecondary(item);
			}
			else
			{
				InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
			}
		}
		else
		{
			if (PlayerData.Instance.Inventory.LeftHandItemSecondary != null)
			{
				if (PlayerData.Instance.Inventory.HasInventorySpace(1))
				{
					PlayerData.Instance.Inventory.UnassignSecondary(PlayerData.Instance.Inventory.LeftHandItemSecondary);
					PlayerData.Instance.Inventory.EquipLeftHandSecondary(item);
				}
				else
				{
					InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
				}

			}
			else
			{
				PlayerData.Instance.Inventory.EquipLeftHandSecondary(item);
			}
		}
	}

	public void EquipImplant(InventoryItem item, int slot)
	{
		if (item.Type != InventoryItem.ItemType.IMPLANT)
			return;

		if (!UnequipIfAlreadyEquippedItem(item)) return;

		// slot indexes the Implants collection; an occupied slot is swapped out, which needs one
		// free space.
		if (PlayerData.Instance.Inventory.Implants[slot] != null)
		{
			if (PlayerData.Instance.Inventory.HasInventorySpace(1))
			{
				PlayerData.Instance.Inventory.UnequipImplant(PlayerData.Instance.Inventory.Implants[slot]);
				PlayerData.Instance.Inventory.EquipImplant(item, slot);
			}
			else
			{
				InGameUI.Instance.ShowAnnouncerText("Can't unequip current item");
			}
		}
		else
		{
			PlayerData.Instance.Inventory.EquipImplant(item, slot);
		}


	}

	/// <summary>
	/// Clears a secondary assignment when one inventory space is free, and otherwise only shows a
	/// message.
	/// </summary>
	public void UnassignSecondary(InventoryItem item)
	{
		if (PlayerData.Instance.Inventory.HasInventorySpace(1))
		{
			PlayerData.Instance.Inventory.UnassignSecondary(item);
		}
		else
		{
			var pos = GameObject.FindGameObjectWithTag("Player Collider").transform.position;
			InGameUI.Instance.ShowAnnouncerText("No inventory space");
		}

	}

	public void Unequip(InventoryItem item)
	{
		if (PlayerData.Instance.Inventory.HasInventorySpace(1))
		{
			// Implants and other items are removed through different inventory calls.
			if (item.Type == InventoryItem.ItemType.IMPLANT)
			{
				PlayerData.Instance.Inventory.UnequipImplant(item);
			}
			else
			{
				PlayerData.Instance.Inventory.Unequip(item);
			}
		}
		else
		{
			var pos = GameObject.FindGameObjectWithTag("Player Collider").transform.position;
			InGameUI.Instance.ShowAnnouncerText("No inventory space");
		}

	}
}
