/*
 * Shows a free-prize button driven by a countdown that is stored in save data, so the wait carries
 * over between sessions. Init reads the start timestamp and timer length, seeding them from now
 * and the game settings when unset, then works out the remaining time and picks the active or
 * inactive animation. Update counts down each frame until FinishCountdown activates the button. A
 * press either gives the reward directly or only after a finished rewarded ad, and the reward
 * screen's callback restarts and saves the countdown. Handlers subscribed in Awake are removed in
 * OnDestroy.
 */
using Core.Ads;
using Core.Audio;
using Core.Events;
using Core.Localisation;
using Core.Utils;
using Core.XP;
using Evrario.Market;
using Evrario.Utils;
using PlankServerObjects;
using System;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class FreePrizeButton : BaseBehaviour
{
	private const string ANIM_FREEPRIZEINACTIVE = "FreePrizeInactive";

	private const string ANIM_FREEPRIZEACTIVE = "FreePrizeActive";

	private const string ANIM_EMPTY = "Empty";

	[SerializeField]
	private UIAnimator m_anim;

	[SerializeField]
	private string m_category;

	[SerializeField]
	private Text m_timerText;

	[SerializeField]
	private XPBar m_xpBar;

	[SerializeField]
	private GameObject m_videoIcon;

	[SerializeField]
	private bool m_shortenTimerText;

	private long m_startedTimeStamp;

	private long m_remainingTime;

	private long m_timerLength;

	private bool m_isActive;

	private bool m_requiresAdView;

	protected override void Start()
	{
		base.Start();
		Init();
	}

	protected override void Awake()
	{
		base.Awake();
		UIEvents.XPRewardClosed += Init;
		EvrarioEvents.GameSettingsUpdated += Init;
		AdEvents.RewardAdAvailability += HandleAdAvaliability;
		GameEvents.NoAdsBought += NoAdsBought;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		UIEvents.XPRewardClosed -= Init;
		EvrarioEvents.GameSettingsUpdated -= Init;
		AdEvents.RewardAdAvailability -= HandleAdAvaliability;
		GameEvents.NoAdsBought -= NoAdsBought;
	}

	private void HandleAdAvaliability(bool available = true)
	{
		if (m_isActive) {
			// && binds tighter than ||, so the prize is claimable when no ad is needed, or when an
			// ad is reported available and the ads manager can show one.
			bool claimable = !m_requiresAdView || available && AdsManager.Instance.CanShowUserRequestedAd("reward_free_prize");
			m_anim.PlayAnimation(claimable ? ANIM_FREEPRIZEACTIVE : ANIM_EMPTY);
		}
	}

	protected override void Update()
	{
		base.Update();
		SetTimerText();
		if (!m_isActive) {
			// Uses wall-clock epoch time, so time spent outside the app counts: timer 3,600,000 ms
			// started 1,000,000 ms ago leaves 2,600,000 ms.
			m_remainingTime = m_timerLength - (Date.GetEpochTimeMills() - m_startedTimeStamp);
			if (m_remainingTime <= 0) {
				FinishCountdown();
			}
		}
	}

	/// <summary>
	/// Runs every frame, even when active with zero remaining. For example, 3,725,000 ms is 1h 2m
	/// 5s, which shows as hours and minutes when shortened and as hours:minutes:seconds otherwise.
	/// </summary>
	private void SetTimerText()
	{
		TimeSpan timeSpan = TimeSpan.FromMilliseconds(m_remainingTime);
		string hoursLabel = TextManager.Get("Time.H");
		string minutesLabel = TextManager.Get("Time.M");
		string secondsLabel = TextManager.Get("Time.S");
		if (m_shortenTimerText) {
			if (timeSpan.TotalHours < 1.0) {
				if (timeSpan.TotalMinutes < 1.0) {
					m_timerText.text = string.Format("{0:D2}<size=40>{1}</size>", timeSpan.Seconds, secondsLabel);
				} else {
					m_timerText.text = string.Format("{0:D2}<size=40>{1}</size> {2:D2}<size=40>{3}</size>",
						timeSpan.Minutes, minutesLabel, timeSpan.Seconds, secondsLabel);
				}
			} else {
				m_timerText.text = string.Format("{0:D2}<size=40>{1}</size> {2:D2}<size=40>{3}</size>",
					timeSpan.Hours, hoursLabel, timeSpan.Minutes, minutesLabel);
			}
		} else {
			m_timerText.text = string.Format("{0:D2}<size=40>{1}</size>:{2:D2}<size=40>{3}</size>:{4:D2}<size=40>{5}</size>",
				timeSpan.Hours, hoursLabel, timeSpan.Minutes, minutesLabel, timeSpan.Seconds, secondsLabel);
		}
	}

	private void Init()
	{
		PlankGameSettings gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();
		if (XPManager.Instance.HasUnlockedAllItems()) {
			// Unity defers Destroy until after the current frame, so the rest of Init still runs.
			Destroy(gameObject);
		}
		gameObject.SetActive(gameSettings.gameplaySettings.showFreePrizeButton);
		SetupAdViewRequirement();
		m_startedTimeStamp = SaveDataManager.GetLong("countdown_started_timestamp", 0L);
		// A stored zero counts as never started, so the countdown begins now.
		if (m_startedTimeStamp == 0) {
			m_startedTimeStamp = Date.GetEpochTimeMills();
			SaveDataManager.SetLong("countdown_started_timestamp", m_startedTimeStamp);
		}
		m_timerLength = SaveDataManager.GetLong("countdown_current_timer", 0L);
		if (m_timerLength == 0) {
			m_timerLength = gameSettings.gameplaySettings.freePrizeTimer;
			SaveDataManager.SetLong("countdown_current_timer", m_timerLength);
		}
		CalculateRemainingTimeMills();
		// Clamped so the timer text never shows a negative span once the wait is over.
		if (m_remainingTime <= 0) {
			m_remainingTime = 0L;
		}
		m_isActive = (m_remainingTime <= 0);
		if (m_anim != null) {
			m_anim.PlayAnimation(m_isActive ? ANIM_FREEPRIZEACTIVE : ANIM_FREEPRIZEINACTIVE);
			// Called with the default true, which may replace the active animation with Empty when
			// an ad is needed but cannot be shown.
			HandleAdAvaliability();
		}
	}

	private void NoAdsBought()
	{
		SetupAdViewRequirement();
	}

	private void SetupAdViewRequirement()
	{
		PlankGameSettings gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();
		// An ad is skipped only when No Ads is owned and the settings allow that to open the timed
		// prize.
		m_requiresAdView = !(ProductManager.Instance.HasPurchasedNoAds() && gameSettings.noAdsSettings.openTimedPrize);
		m_videoIcon.SetActive(m_requiresAdView);
	}

	private void CalculateRemainingTimeMills()
	{
		m_remainingTime = m_timerLength - (Date.GetEpochTimeMills() - m_startedTimeStamp);
	}

	public void OnApplicationPause(bool paused)
	{
		if (!paused) {
			// On resume, Init re-reads the settings and save data and resets the animations.
			Init();
		}
	}

	private void FinishCountdown()
	{
		m_isActive = true;
		m_remainingTime = 0L;
		if (m_anim != null) {
			// m_isActive was just set, so this always plays the active animation without checking
			// ad availability.
			m_anim.PlayAnimation(m_isActive ? ANIM_FREEPRIZEACTIVE : ANIM_FREEPRIZEINACTIVE);
		}
	}

	public void Configure(XPBar bar)
	{
		m_xpBar = bar;
	}

	public void OnActivePressed()
	{
		if (m_xpBar == null) {
			ActivePressed();
		} else {
			// Hands ActivePressed to the XP bar's interrupt instead of calling it directly.
			m_xpBar.InterruptBar(ActivePressed, true);
		}
	}

	public void ActivePressed()
	{
		// Presses while the countdown is still running do nothing.
		if (m_isActive) {
			AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, (int)AudioManager.ChannelGroup.UI, 1f);
			if (!m_requiresAdView) {
				GiveReward();
			} else if (Application.internetReachability == NetworkReachability.NotReachable) {
				PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
			} else {
				AdsManager.Instance.ShowUserRequestedAd(delegate(AdsManager.VideoResult result) {
					// Only a finished ad grants the reward, so the prize stays claimable after any
					// other result.
					if (result == AdsManager.VideoResult.Finished) {
						GiveReward();
					}
				}, "reward_free_prize");
			}
		}
	}

	private void GiveReward()
	{
		XPRewardScreen rewardScreen = PlankScreenManager.PushScreen(ScreenID.XP_REWARD_SCREEN).gameObject.GetComponent<XPRewardScreen>();
		rewardScreen.SetBoxColour(XPRewardScreen.BoxColours.YELLOW);
		rewardScreen.Config(RewardScreenCallback);
	}

	private void RewardScreenCallback()
	{
		// Restarts from now with the current settings timer, overwriting both saved values, so
		// Init then finds the button inactive.
		ScreenManager.Instance.PopScreen();
		m_startedTimeStamp = Date.GetEpochTimeMills();
		SaveDataManager.SetLong("countdown_started_timestamp", m_startedTimeStamp);
		PlankGameSettings gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();
		m_timerLength = gameSettings.gameplaySettings.freePrizeTimer;
		SaveDataManager.SetLong("countdown_current_timer", m_timerLength);
		Init();
	}
}
