/*
 * Drives the player model's Animation clips and its sound effects. It reacts to stat, behaviour
 * and inventory events from PlayerData.Instance, which are subscribed in Start and unsubscribed in
 * OnDestroy. A per-frame coroutine turns the model toward its direction of travel, or toward the
 * closest living enemy while LookAtEnemy is set and no walk clip plays. Walk and attack-wait clips
 * come in one-hand and two-hand variants, chosen from the equipped weapons.
 */
using UnityEngine;
using System.Collections;

public class PlayerAnimations : MonoBehaviour {

	[SerializeField] private Animation _playerAnimator;

	[SerializeField] private CharacterSFX _playerSfx;

	public static PlayerAnimations Instance;

	private Vector3 _lastPosition = Vector3.zero;

	private bool _lookAtEnemy = false;
	public bool LookAtEnemy{ get { return _lookAtEnemy;} set{ _lookAtEnemy = value; } }

	void Awake(){
		// Set in Awake so other scripts can reach it by their own Start; if several instances
		// exist, the last one to wake wins.
		Instance = this;
	}
	void Start () {
		StartCoroutine(UpdateDirection());
		PlayWalk();
		// These handlers rely on PlayerData.Instance existing by Start, and the same four are
		// removed in OnDestroy.
		PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED += OnBehaviourChanged;
		PlayerData.Instance.Stats.ON_HIGH_DAMAGE += OnHighestDamageTaken;
		PlayerData.Instance.Stats.ON_ARMOR_BLOCK += OnArmorBlock;
		PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED += OnEquipmentChanged;
	}
	void OnDestroy(){
		PlayerData.Instance.Behaviour.ON_BEHAVIOUR_WEIGHT_CHANGED -= OnBehaviourChanged;
		PlayerData.Instance.Stats.ON_HIGH_DAMAGE -= OnHighestDamageTaken;
		PlayerData.Instance.Stats.ON_ARMOR_BLOCK -= OnArmorBlock;
		PlayerData.Instance.Inventory.ON_EQUIPMENT_CHANGED -= OnEquipmentChanged;
	}
	void OnArmorBlock(){
		_playerSfx.PlayArmorBlock();
	}
	private void OnBehaviourChanged(){
		// Any change in behaviour weight stops the model facing the enemy until LookAtEnemy is set
		// again.
		_lookAtEnemy = false;
	}
	//always look towards the direction of walking
	IEnumerator UpdateDirection(){
		while(true){
			yield return 0;
			Vector3 curPosition = transform.position;
			if(_lookAtEnemy){
				// Turning toward the enemy is skipped while a walk clip plays, so walking keeps
				// facing its path.
				if(!_playerAnimator.IsPlaying("orc_walk") && !_playerAnimator.IsPlaying("orc_walk_2hand")){
					Enemy[] closestEnemy = LevelGenerator.Instance.GetClosestEnemy(1);
					if(closestEnemy.Length > 0 && closestEnemy[0] != null && !closestEnemy[0].IsDead){
						transform.LookAt(closestEnemy[0].transform);
					}
				}
			}

			// Looking at the previous position and then rotating 180 degrees faces the direction
			// of motion. The zero check skips the first frame, and also any frame whose last
			// position was exactly the origin.
			if(_lastPosition != Vector3.zero && curPosition != _lastPosition){
				transform.LookAt(_lastPosition);
				transform.Rotate(new Vector3(0, 180, 0));
			}
			_lastPosition = curPosition;
		}
	}
	void OnEquipmentChanged(){
		//change the walk animation depending on what weapon was equipped
		if(_playerAnimator.IsPlaying("orc_walk") || _playerAnimator.IsPlaying("orc_walk_2hand")){
			// Stop is needed because PlayWalk returns early while either walk clip is playing, so
			// it would not switch variants otherwise.
			_playerAnimator.Stop();
			PlayWalk();
		}
	}
	public void PlayWalk(){
		if(_playerAnimator.IsPlaying("orc_walk") || _playerAnimator.IsPlaying("orc_walk_2hand")){
			return;
		}
		_playerSfx.PlayWalkLoop();
		_playerAnimator.Stop();
		// The two-hand walk is used if the primary set holds a two-hander, or if the secondary set
		// is active and holds one.
		if(PlayerData.Instance.Inventory.HasTwohanderEquipped()
		   || (PlayerData.Instance.Inventory.IsUsingSecondaryWeapons && PlayerData.Instance.Inventory.HasTwohanderEquippedSecondary())){
			_playerAnimator.Play("orc_walk_2hand");
		}else{
			_playerAnimator.Play("orc_walk");
		}
	}
	public void PlayDie(){
		_playerAnimator.Play("orc_die");
		_playerSfx.PlayDie();
	}
	public void PlayAttackWait(){
		if(_playerAnimator.IsPlaying("orc_attack_wait") || _playerAnimator.IsPlaying("orc_attack_wait_2hander")){
			return;
		}
		_playerAnimator.Stop();
		if(PlayerData.Instance.Inventory.HasTwohanderEquipped()
		   || (PlayerData.Instance.Inventory.IsUsingSecondaryWeapons && PlayerData.Instance.Inventory.HasTwohanderEquippedSecondary())){
			_playerAnimator.Play("orc_attack_wait_2hander");
		}else{
			_playerAnimator.Play("orc_attack_wait");
		}
	}
	public float CurrentAnimationDuration(){
		// This reports the length of the component's clip property, or 0 when none is assigned.
		if(_playerAnimator.clip == null){ return 0; }
		return(_playerAnimator.clip.length);
	}
	public bool AnimationIsPlaying(){
		return _playerAnimator.isPlaying;
	}
	//attack animaitons
	public void PlayAttackRightHand(){
		if(_playerAnimator.IsPlaying("orc_attack_righthand")){
			return;
		}
		_playerSfx.PlayAttackSwing();
		_playerAnimator.Play("orc_attack_righthand");
	}
	public void PlayAttackLeftHand(){
		if(_playerAnimator.IsPlaying("orc_attack_lefthand")){
			return;
		}
		_playerSfx.PlayAttackSwing();
		_playerAnimator.Play("orc_attack_lefthand");
	}
	public void PlayAttackTwoHands(){
		if(_playerAnimator.IsPlaying("orc_attack_2hander")){
			return;
		}
		_playerSfx.PlayAttackSwing();
		_playerAnimator.Play("orc_attack_2hander");
	}
	//HURT
	private void OnHighestDamageTaken(Damage.DamageType type){
		// Damage types not listed here play no hit sound.
		if(type == Damage.DamageType.BIO){
			_playerSfx.PlayHitBio();
		}else if(type == Damage.DamageType.PHYSICAL){
			_playerSfx.PlayHitPhysical();
		}else if(type == Damage.DamageType.FIRE){
			_playerSfx.PlayHitFire();
		}else if(type == Damage.DamageType.OCCULT){
			_playerSfx.PlayHitOccult();
		}
	}
}
