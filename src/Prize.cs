/*
 * Gift box on a platform. When an object tagged Player enters its trigger, it marks a bonus prize
 * as available, sends a game event and an analytics event, plays a sound, and destroys itself when
 * its ascend animation ends.
 */
using Core.Utils;
using Core.Analytics;
using Core.Audio;
using Core.XP;
using UI;
using UnityEngine;

public class Prize : BaseBehaviour {
	#region Constants

	private const string ANIM_GIFTBOXHOVER = "GiftBoxHover";
	private const string ANIM_GIFTBOXASCEND = "GiftBoxAscend";
	private const string ANIM_GIFTBOXSPAWN = "GiftBoxSpawn";

	private const string PLAYER_TAG = "Player";

	#endregion

	// Member Variables
	[SerializeField] private UIAnimator m_anim;

	private void OnTriggerEnter(Collider other) {
		if(other.tag == PLAYER_TAG) {
			// While this saved flag is true, Platform spawns no further prizes.
			SaveDataManager.SetBool("bonus_prize_available", true);
			
			GameEvents.SendBonusCollectedEvent();
			
			Dispatcher.SendEvent("bonus_prize_collected");
			
			// Destroying the box in the animation callback keeps it visible until the ascend has
			// finished.
			m_anim.PlayAnimation(ANIM_GIFTBOXASCEND, () => {
				Destroy(gameObject);
			});

			MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BONUS_GIFT_COLLECTED, (int)AudioBus.VO);
		}
	}
}
