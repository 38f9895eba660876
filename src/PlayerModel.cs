/*
 * Wraps one character model's animator, skinned renderer and physics components. Each animation
 * method plays a fixed state by name and does nothing when no animator is assigned. Walk can also
 * start a looping footstep or wing-flap sound, chosen by the flyer flag set in Configure. Falling
 * stops every sound on the SFX bus first. The last two helpers switch the collider to a trigger or
 * the rigidbody to kinematic.
 */
using Core.Utils;
using Core.Events;
using Core;
using Core.Audio;
using UI;
using UnityEngine;

public class PlayerModel : BaseBehaviour
{
	#region Constants

	private const float SILHOUETTE_FOG_HEIGHT = 100;

	private const string ANIM_PLANKPLAYER_ATTACK = "PlankPlayer_Attack";
	private const string ANIM_PLANKPLAYER_IDLE = "PlankPlayer_Idle";
	private const string ANIM_PLANKPLAYER_JUMP = "PlankPlayer_Jump";
	private const string ANIM_PLANKPLAYER_WALK = "PlankPlayer_Walk";
	private const string ANIM_PLANKPLAYER_FALLING = "PlankPlayer_Falling";
	private const string ANIM_PLANKPLAYER_IDLEINGAME = "PlankPlayer_IdleInGame";

    #endregion

	// Member Variables
	[SerializeField] private UIAnimator m_anim;
	[SerializeField] private SkinnedMeshRenderer m_renderer;

	private bool m_isFlyer;

	public void Configure(bool isFlyer, float animationSpeed){
		m_isFlyer = isFlyer;
		m_anim.SetAnimatorSpeed(animationSpeed);
	}

	/// <summary>
	/// Sets all three gradient colours of material slot 1 to black and sets its fog heights to 100
	/// and 101. The renderer must have at least two materials.
	/// </summary>
	public void SetSilhouette() {
		m_renderer.materials[1].SetColor("_ColorBot", Color.black);
		m_renderer.materials[1].SetColor("_ColorMid", Color.black);
		m_renderer.materials[1].SetColor("_ColorTop", Color.black);
		m_renderer.materials[1].SetFloat("_FogStartHeight", SILHOUETTE_FOG_HEIGHT);
		m_renderer.materials[1].SetFloat("_ForEndHeight", SILHOUETTE_FOG_HEIGHT+1);
	}

	public void Walk(bool playAudioFootsteps = true) {
		if(m_anim != null) {

			if(playAudioFootsteps){
				if(m_isFlyer){
					// Both loops play on the SFX bus and are attached to this object. Falling and
					// the pawn stop them by stopping that whole bus.
					MonoSingleton<AudioManager>.Instance.Play(AudioClips.WING_FLAP_LOOP, (int)AudioBus.SFX, 0, true, true, null, gameObject);
				}else{
					MonoSingleton<AudioManager>.Instance.Play(AudioClips.INGAME_ANIMAL_WALKS, (int)AudioBus.SFX, 0, true, true, null, gameObject);
				}
			}

			m_anim.PlayAnimation(ANIM_PLANKPLAYER_WALK, null, 0, true);
		}
	}

	public void Idle() {
		if(m_anim != null) {
			m_anim.PlayAnimation(ANIM_PLANKPLAYER_IDLE, null, 0, true);
		}
	}

	public void IdleInGame() {
		// The call is skipped when the model is already in that state, so repeated calls do not
		// restart the animation.
		if(m_anim != null && m_anim.GetCurrentAnim() != ANIM_PLANKPLAYER_IDLEINGAME) {
			m_anim.PlayAnimation(ANIM_PLANKPLAYER_IDLEINGAME, null, 0, true);
		}
	}

	public void Falling() {

		MonoSingleton<AudioManager>.Instance.Stop((int)AudioBus.SFX);
		if(m_anim != null) {
			m_anim.PlayAnimation(ANIM_PLANKPLAYER_FALLING, null, 0, true);
		}
	}

	public void Jump(System.Action callback) {
		if(m_anim != null) {
			m_anim.PlayAnimation(ANIM_PLANKPLAYER_JUMP, callback, 0, true);
		}
	}

	public void Attack() {
		if(m_anim != null) {
			m_anim.PlayAnimation(ANIM_PLANKPLAYER_ATTACK, null, 0, true);
		}
	}

	public void SetTrigger(bool on) {
		BoxCollider b = GetComponent<BoxCollider>();
		if(b != null) {
			b.isTrigger = on;
		}
	}

	/// <summary>
	/// By default the model is also detached from its parent so it moves freely in world space.
	/// Nothing changes when there is no Rigidbody.
	/// </summary>
	public void SetKinematic(bool on, bool nullParent = true) {
		Rigidbody r = GetComponent<Rigidbody>();
		if(r != null) {
			if(nullParent) {
				transform.SetParent(null);
			}

			r.isKinematic = on;
		}
	}
}
