/*
 * Drives the player character during play. It keeps one spawned PlayerModel under m_modelContainer
 * and swaps it when the equipped or selected item changes. It records each frame's displacement so
 * throws and falls carry on the current motion. RotateToFacePlatform starts a turn. After 0.1 s it
 * plays a turning sound and can jump, and then Update rotates toward the target platform along the
 * animation curve. Reset, raised by a game event, returns the model to a kinematic rest pose.
 */
using System.Collections;
using System.Collections.Generic;
using Core.Utils;
using Core.XP;
using Core;
using Core.Analytics;
using Core.Audio;
using Core.Events;
using Core.Localisation;
using UI.Popups;
using UI;
using UnityEngine;

public class PlayerPawn : BaseBehaviour, IFollowTarget {
	#region Constants

	public const string INVENTORY_CATEGORY = "playermodel";

	public const float HEART_DURATION = 1.5f;
	public const float CROSSOVER_SPEED = 0.15f;

	private const float LENGTH_OF_GROUND_RAYCAST = 0.7f;
	private const float CHANCE_OF_VOCAL_TURNING_SOUND = 0.33f;
	private const float CHANCE_OF_NO_TURNING_SOUND = 0.5f;

	#endregion

	// Member Variables
	[SerializeField] private float m_throwPower;
	[SerializeField] private float m_spinPower;

	[SerializeField] private Transform m_modelContainer;

	[Header("Player Animation Settings")]
	[SerializeField, Space(10f)] private AnimationCurve m_animCurve;
	[SerializeField] private float m_jumpTurnSpeed;
	[SerializeField] private GameObject m_heartAnim;

	/// <summary>
	/// The position change over the last frame, set in Update. ThrowForward and Falling divide it
	/// by deltaTime to get a velocity.
	/// </summary>
	private Vector3 m_deltaDisplacement;
	private Vector3 m_lastPosition;
	private Rigidbody m_rigidBody;

	private Transform m_targetPlatform;
	private Vector3 m_targetPoint;
	private Quaternion m_targetRotation;

	/// <summary>
	/// Cleared when a turn starts and set only in OnJumpFinished. AllowInput reads it.
	/// </summary>
	private bool m_isPlayerPawnReady;

	private bool m_allowRotation;
	private bool m_isWalking;
	/// <summary>
	/// Progress of the current rotation, advanced by deltaTime times m_jumpTurnSpeed. Reaching 1
	/// ends the rotation.
	/// </summary>
	private float m_lerpTime;

	private bool m_falling;

	private Vector3 m_characterSize;

	/// <summary>
	/// After the first platform, this stops two vocal turning sounds from playing in a row.
	/// </summary>
	private bool m_lastTurningSoundWasVocal = false;

	private PlayerModel m_playerModel;
	private PlayerModelAccessor m_accessor;
	private List<PlayerModelAccessor> m_unlockedAnimals;

	[SerializeField] private float m_overallAnimSpeed = 1f;
	[SerializeField] private float m_throwPowerShort = 1f;

	// Methods
	protected override void Awake() {
		base.Awake();
		GameEvents.Reset += Reset;
		GameEvents.SelectedItem += SetModel;
		UIEvents.XPRewardClosed += HandleXPRewardClosed;
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		GameEvents.Reset -= Reset;
		GameEvents.SelectedItem -= SetModel;
		UIEvents.XPRewardClosed -= HandleXPRewardClosed;
	}

	protected override void Start() {
		base.Start();
		SetModelToCurrent();
	}

	protected override void Update() {
		base.Update();

		// Computed before rotating, so it holds the movement since the previous Update.
		m_deltaDisplacement = transform.position - m_lastPosition;
		m_lastPosition = transform.position;

		RotateToPlatform();
	}
  	private void HandleXPRewardClosed() {
        SaveDataManager.SetBool("can_show_collection_tutorial", true);
        
		SetModelToCurrent();
    }
	
	private void SetModelToCurrent(){
		m_accessor = (PlayerModelAccessor)MonoSingleton<InventoryItemThemeManager>.Instance.GetCurrentlyEquippeditemFromCatagory(INVENTORY_CATEGORY);
	
		SetModel(m_accessor, false);
	}

	/// <summary>
	/// Destroys every existing model, spawns the item's model, and re-reads its Rigidbody and
	/// BoxCollider size. The prefab must have both components.
	/// </summary>
	private void SetModel(PlayerModelAccessor item, bool locked) {
		//Cache the position so there is no flickering when the wing is shown
		Vector3 pos = m_modelContainer.position;
		// The loop runs backwards. Destroy is deferred, so the children remain during the loop,
		// and pos ends as the position of child 0.
		for(int i = m_modelContainer.childCount - 1; i >= 0; i--) {
			Transform child = m_modelContainer.GetChild(i);
			pos = child.transform.position;
			Destroy(child.gameObject);
		}

		m_playerModel = Instantiate(item.playerModel, m_modelContainer, false);
		m_playerModel.Configure(item.isFlyer, m_overallAnimSpeed); 

		// Only a falling pawn keeps the old model's world position. Otherwise the new model sits
		// at its prefab offset inside the container.
		if(m_falling) {
			m_playerModel.transform.position = pos;
		}

		GameObject go = m_playerModel.gameObject;
		// Copying this object's tag lets tag-based checks against the model's collider see the
		// same tag as the pawn.
		go.tag = tag;

		m_rigidBody = go.GetComponent<Rigidbody>();
		m_rigidBody.isKinematic = true;

		BoxCollider boxCollider = go.GetComponent<BoxCollider>();
		m_characterSize = boxCollider.size;

		// locked comes from the SelectedItem event. The equipped model from SetModelToCurrent is
		// never silhouetted.
		if(locked) {
			m_playerModel.SetSilhouette();
		}
	}

	public Sprite GetEquippedCharacterImage(){
		return m_accessor.displayImage;
	}

	public string GetEquippedCharacterName(){
		return Core.Localisation.TextManager.Get(m_accessor.localisationKey);
	}

	/// <summary>
	/// The target point is flattened to this object's height, so the pawn only yaws. For example,
	/// an m_jumpTurnSpeed of 2 reaches 1 after about 0.5 s. FacePlatform then snaps the pawn to the
	/// exact heading.
	/// </summary>
	private void RotateToPlatform() {
		if(m_allowRotation && m_targetPlatform != null) {   
			m_lerpTime += (Time.deltaTime * m_jumpTurnSpeed);

			m_targetPoint = new Vector3(m_targetPlatform.position.x, transform.position.y, m_targetPlatform.position.z) - transform.position;
			m_targetRotation = Quaternion.LookRotation(m_targetPoint, Vector3.up);

			transform.rotation = Quaternion.Lerp(transform.rotation, m_targetRotation, m_animCurve.Evaluate(m_lerpTime));
			if(m_lerpTime >= 1f) {
				m_allowRotation = false;
				m_lerpTime = 0;
				OnRotateFinished();
			}
		}
	}

	/// <summary>
	/// Pushes the model toward midpoint with an impulse scaled by m_throwPowerShort. Falling then
	/// adds a spin from the last displacement.
	/// </summary>
	public void ThrowIntoTheAbyss(Vector3 midpoint){
		// set player object to physics and throw it in the mid point
        Vector3 dir = (midpoint - transform.position).normalized;

		m_rigidBody.isKinematic = false;
        // add force for that
        m_rigidBody.AddForce(dir * m_throwPowerShort, ForceMode.Impulse);

		// do the fall anim
		Falling();

	}

	private void OnRotateFinished() {
		FacePlatform();
	}

	private void OnJumpFinished() {
		m_isPlayerPawnReady = true;
		IdleInGame();
	}

	private void FacePlatform() {

		m_targetPoint = new Vector3(m_targetPlatform.position.x, transform.position.y, m_targetPlatform.position.z) - transform.position;
		m_targetRotation = Quaternion.LookRotation(m_targetPoint, Vector3.up);
		transform.rotation = m_targetRotation;
	}

	public void ThrowForward() {
		m_rigidBody.isKinematic = false;
		// Displacement divided by deltaTime is the last frame's velocity. For example, 0.05 units
		// in a 0.02 s frame gives 2.5 units/s, which is then scaled by m_throwPower.
		m_rigidBody.AddForce(m_deltaDisplacement * m_throwPower / Time.deltaTime, ForceMode.Impulse);
		m_rigidBody.AddTorque(m_deltaDisplacement * m_spinPower / Time.deltaTime, ForceMode.Impulse);
	}

	public void RotateToFacePlatform(Transform target, bool jump = false) {
		// Input then waits in AllowInput until OnJumpFinished runs, which happens only through a
		// jump animation's callback.
		m_isPlayerPawnReady = false;

		MonoSingleton<AudioManager>.Instance.Stop((int)AudioBus.SFX);    

		StartCoroutine(JumpAfterDelay(target, jump));
	}

	public bool AllowInput(){
		var gamesettings = PlankGameSettingsManager.Instance.GetGameSettings();
		// When plankWaitsForPlayerToTurn is off, input is allowed whether or not the pawn is
		// ready.
		return m_isPlayerPawnReady || !gamesettings.gameplaySettings.plankWaitsForPlayerToTurn;
	}

	private IEnumerator JumpAfterDelay(Transform target, bool jump = false) {
		yield return new WaitForSeconds(0.1f);
        PlayTurningSound();
		if(jump) {
			m_playerModel.Jump(OnJumpFinished);
		}

		// Rotation is enabled only after the delay, so Update starts turning after the sound and
		// the jump have begun.
		m_allowRotation = true;
		m_targetPlatform = target;
	}

	/// <summary>
	/// On the first platform of a run, the vocal pool is always used. Later, if the last sound was
	/// not vocal, a 33% roll picks the vocal pool. Otherwise there is a 50% chance of silence, and
	/// the rest of the time the non-vocal pool is used. For example, right after a vocal sound the
	/// result is 50% silent and 50% non-vocal.
	/// </summary>
	private void PlayTurningSound(){
		var accessor = (PlayerModelAccessor)MonoSingleton<InventoryItemThemeManager>.Instance.GetCurrentlyEquippeditemFromCatagory(INVENTORY_CATEGORY);
		
		List<AudioClipReference> soundsToPoolFrom = new List<AudioClipReference>();
		AudioClipReference[] turningSounds = null;
		//if it's the first switch in the run then we will play the vocal turning sound
		if(MonoSingleton<Gameplay>.Instance.GetNumPlatforms() == 0) {
			turningSounds = accessor.turningSounds;
			m_lastTurningSoundWasVocal = true;
		} else {
			//else we play a vocal turning sound 33% of the time but not twice in a row
			//50% of the time we play a non vocal sound, so that corresponds to 16.5 x 2 ~ 33%
			
			if(m_lastTurningSoundWasVocal == false) {
				float randNum = Random.value;
				if(randNum < CHANCE_OF_VOCAL_TURNING_SOUND) {
					turningSounds = accessor.turningSounds;
					m_lastTurningSoundWasVocal = true;
				}
			}
			
			if(turningSounds == null) {
				m_lastTurningSoundWasVocal = false;
				float randNum = Random.value;
				if(randNum < CHANCE_OF_NO_TURNING_SOUND) {
					return;
				}
				turningSounds = accessor.nonVocalTurningSounds;
			}
		}
		
		// Null entries are dropped. The pool needs at least one clip left, since the int
		// Random.Range(0, count) excludes count and an empty list has no valid index.
		int turningSoundLength = turningSounds.Length;
		for(int i = 0; i < turningSoundLength; i++) {
			if(turningSounds[i] != null) {
				soundsToPoolFrom.Add(turningSounds[i]);
			}
		}

		int rand = Random.Range(0, soundsToPoolFrom.Count);
		AudioClipReference clip = soundsToPoolFrom[rand];
		MonoSingleton<AudioManager>.Instance.PlayOneShot(clip, (int)AudioBus.VO);
	}

	public void Walk() {
		// The guard stops repeated calls from restarting the walk animation and the footstep loop.
		if(!m_isWalking) {
			m_isWalking = true;
			m_playerModel.Walk();
		}
	}

	public bool IsFalling(){
		return m_falling;
	}

	public bool CheckForGroundBelowMe() {
		RaycastHit hit;
		// Casts along the pawn's local down direction from mid-height for 0.7 of the character's
		// height, reaching 0.2 of the height below the pivot. For example, a height of 2 starts 1
		// unit up and reaches 0.4 below.
		Vector3 pos = transform.position + Vector3.up * m_characterSize.y * 0.5f;
		bool didHit = Physics.Raycast(pos, transform.TransformDirection(Vector3.down), out hit, m_characterSize.y * LENGTH_OF_GROUND_RAYCAST);
		// Losing the ground also silences footsteps.
		if(!didHit) {
			MonoSingleton<AudioManager>.Instance.Stop((int)AudioBus.SFX);
		}
		return didHit;
	}

	public void Idle() {
		m_isWalking = false;
		m_playerModel.Idle();
	}

	public void IdleInGame() {
		m_isWalking = false;
		m_playerModel.IdleInGame();
	}

	public void Falling() {
		MonoSingleton<AudioManager>.Instance.Stop((int)AudioBus.SFX);
		m_rigidBody.isKinematic = false;
		m_isWalking = false;
		// m_falling makes a later SetModel keep the new model at the old model's position.
		m_falling = true;
		m_playerModel.Falling();
		
		//apply torque so the player does not keep walking on air
		m_rigidBody.AddTorque(m_deltaDisplacement * m_spinPower / Time.deltaTime, ForceMode.Impulse);
	}

	public void ShowLove(FollowController followController) {
		// The heart is parented to the follow controller, so it moves with that object rather than
		// with the pawn.
		GameObject heart = Instantiate(m_heartAnim, followController.transform, false);
		heart.SetActive(true);
		StartCoroutine(DoShowLove(heart));
	}

	/// <summary>
	/// Jumps once and keeps the heart for HEART_DURATION, 1.5 s of frame time, before destroying
	/// it.
	/// </summary>
	private IEnumerator DoShowLove(GameObject heart) {
		float heartTimer = 0;
		// The heart is destroyed after HEART_DURATION seconds.
		heart.SetActive(true);
		Jump();
		while(heartTimer < HEART_DURATION) {
			heartTimer += Time.deltaTime;
			yield return null;
		}
		Destroy(heart);
	}

	public void Jump() {
		m_isWalking = false;
		m_playerModel.Jump(OnJumpFinished);
	}

	public void Attack() {
		m_isWalking = false;
		m_playerModel.Attack();
	}

	private void ResetVelocity() {
		// The rigidbody belongs to the spawned model, so this snaps the model back to the
		// container's origin and rotation.
		m_rigidBody.velocity = Vector3.zero;
		m_rigidBody.transform.localPosition = Vector3.zero;  
		m_rigidBody.transform.localRotation = Quaternion.identity;  
		m_rigidBody.isKinematic = true;
   }

	/// <summary>
	/// Clears the rotation and fall state so a new run starts still, idle and kinematic.
	/// </summary>
	public void Reset() {
		ResetVelocity();
		IdleInGame();
		m_allowRotation = false;
		m_lerpTime = 0;
		m_falling = false;
		m_rigidBody.isKinematic = true;
	}

    /// Interface
    public Transform GetTargetPlatfrom() {
        return m_targetPlatform;
    }

	public Vector3 GetPosition(){
		return transform.position;
	}
    /// ~Interface
}
