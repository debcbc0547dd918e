using UnityEngine;
using System.Collections;

/// <summary>
/// This runs the automatic attack loop. _isAttacking allows only one AttackLoop at a time.
/// </summary>
public class PlayerAttack : MonoBehaviour {

	[SerializeField]
	private PathFinderController _playerPathFinder;

	private bool _isAttacking = false; //this is used to make sure multiple attack coroutines are not started
	public bool IsAttacking{ get { return _isAttacking; } }

	private bool _leftHandCanAttack = true;
	private bool _rightHandCanAttack = true;

	private IEnumerator Start () {
		//attack anything that is still in attack range after moving (for enemies that noticed the player after first attack was launched against a target)
		_playerPathFinder.ON_MOVE_COMPLETE += OnPlayerMoveComplete;
		// The first check waits one frame, so it runs after the tap handling of the first frame.
		yield return 0; //cant be called on first frame (after OnTap is called)
		OnPlayerMoveComplete();
		//bosses

		if(PlayerData.Instance.AboutToFightBoss){
			StartCoroutine(BossAttackRoutine());
		}

	}
	void OnDestroy(){
		_playerPathFinder.ON_MOVE_COMPLETE -= OnPlayerMoveComplete;
	}
	/*
	 * If anyone is in range, hit them
	 */
	private IEnumerator BossAttackRoutine(){
		while(true){
			// During boss fights this checks for attack range every half second, even when no move
			// completes.
			yield return new WaitForSeconds(0.5f);
			OnPlayerMoveComplete();
		}
	}
	private void OnPlayerMoveComplete(){
		Skill selectedSkill = Skill.InitDefaultAttack();
		if(selectedSkill == null || !selectedSkill.CanUseSkill()){ return; }
		// Movement is stopped whenever an attack is possible, even if a loop is already running.
		_playerPathFinder.StopMovement();
		if(!_isAttacking){
			// This call passes a fresh iterator and doesn't match the running coroutine started in
			// Start.
			StopCoroutine(BossAttackRoutine());
			StartCoroutine(AttackLoop(selectedSkill));
		}

	}

	private IEnumerator AttackLoop(Skill selectedSkill){
		_isAttacking = true;
		bool rightOrLeftHand = true;

		PlayerAnimations.Instance.LookAtEnemy = true;
		while(_isAttacking && PlayerData.Instance.Stats.CurrentHealth > 0){

			//get weapon set and set the weapon depending on type
			Enemy closestEnemy = LevelGenerator.Instance.GetClosestEnemy(1)[0];
			PlayerData.Instance.Inventory.SetWeaponset(closestEnemy.Type, closestEnemy.IsBoss);

			//ATTACK HERE (with offsets to deal damage right after animation)
			if(PlayerData.Instance.Inventory.HasTwohanderEquipped()
			   || (PlayerData.Instance.Inventory.IsUsingSecondaryWeapons && PlayerData.Instance.Inventory.HasTwohanderEquippedSecondary())){
				//equipped or two handed secondary weapon
				PlayerAnimations.Instance.PlayAttackTwoHands();
			}else{
				//else select right or left hand to swing with whats available
				if(!PlayerData.Instance.Inventory.HasDualWeaponsEquipped()){
					//wield with one hand if only one weapon is equipped
					rightOrLeftHand = true;
				}
				if(rightOrLeftHand){
					PlayerAnimations.Instance.PlayAttackRightHand();
				}else{//left hand
					PlayerAnimations.Instance.PlayAttackLeftHand();
				}
			}

			//launch attack
			yield return new WaitForSeconds(0.33f);
			float hitChance = PlayerData.Instance.Stats.RealToHit();
			// The hit chance has a floor of 33%, so even a zero or negative RealToHit still hits a
			// third of the time.
			if(hitChance < 0.33) {
				hitChance = 0.33f;
			}
			
			if(Random.value < hitChance){ //hit
				selectedSkill.UseSkill(PlayerData.Instance.Stats.RealDamage());
			} else { //miss
				UIWorldCanvas.Instance.ShowFloatingText("Miss", GameObject.FindGameObjectWithTag("Player Collider").transform.position + Vector3.up);
			}
			//finish attack animations

			if(!selectedSkill.CanUseSkill()){
				_isAttacking = false;
				break;
			}

			while(PlayerAnimations.Instance.AnimationIsPlaying()){
				yield return 0;
			}

			//set attack wait animation
			PlayerAnimations.Instance.PlayAttackWait();

			//wait the wait time of the attack
			float waitTime = PlayerData.Instance.Stats.RealAttackWaitTime;
			yield return new WaitForSeconds(waitTime);

			//sequential attack
			selectedSkill = Skill.InitDefaultAttack();
			//not able to attack anymore
			if(selectedSkill == null || !selectedSkill.CanUseSkill()){
				_isAttacking = false;
			}

			//alternate hand swing on next attack (if we are playing as a dual weapon character)
			rightOrLeftHand = !rightOrLeftHand;
		} 
		
		//back to the walk animation
		if(PlayerData.Instance.Stats.CurrentHealth > 0){
			PlayerAnimations.Instance.LookAtEnemy = false;
			//start player walking again and return to walk animation
			_playerPathFinder.ResumeMovement();
			PlayerAnimations.Instance.PlayWalk();
		}
	}
}
