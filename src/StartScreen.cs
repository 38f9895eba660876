/*
 * Runs the start menu. Each enable restores the logo, grants retention give-away items whose
 * unlock wait since install has passed, and tries the "home" special offer. Start builds the cross
 * promotion and sets the collection tutorial's visibility, which is checked again whenever an XP
 * reward closes. Pressing start plays a sound and, after a short delay, tries the
 * "interstitial_play" interstitial. Its callback fades the logo out, sends the start event and
 * then replaces this screen with gameplay.
 */
using System.Collections;
using System.Collections.Generic;
using EvrarioObjects;
using Core.Analytics;
using Core.Audio;
using Core.Ads;
using Core.Notifications;
using Core.Utils;
using Evrario.Market;
using PlankServerObjects;
using UnityEngine;
using UnityEngine.UI;

public partial class StartScreen : UI.XPBarScreen
{
    private const string CROSS_PROMOLOCATION_FEATURE = "StartScreenFeature";
    private const string CROSS_PROMOLOCATION_AMBIENT = "StartScreenAmbient";

    /// <summary>
    /// Seconds between the start press and the interstitial attempt.
    /// </summary>
    private const float DELAY_AFTER_START_PRESSED = 0.5f;

    [SerializeField] private Image m_logo;
    [SerializeField] private GameObject m_settingsWidget;
    [SerializeField] private Button m_customiseButton;
    [SerializeField] private GameObject m_crossPromotionAmbientContainer;
    [SerializeField] private GameObject m_crossPromotionAmbientModel;
    [SerializeField] private GameObject m_crossPromotionFeaturedContainer;
    [SerializeField] private GameObject m_crossPromotionFeaturedModel;
    [SerializeField] private GameObject m_colletionTutorial;
    /// <summary>
    /// Set by the first interstitial callback, so a repeated callback cannot start a second fade or
    /// send a second start event.
    /// </summary>
    private bool m_started;

    #region MonoBehaviours
    protected override void Awake ()
    {
        base.Awake();
        
        // Unsubscribed in OnDestroy, so a closed XP reward cannot reach a destroyed screen.
        UIEvents.XPRewardClosed += CheckShowCollectionTutorial;
        MonoSingleton<AdsManager>.Instance.LoadInterstitial();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIEvents.XPRewardClosed -= CheckShowCollectionTutorial;
    }

    protected override void Start()
    {
        base.Start();

        GenerateCrossPromotion();
        CheckShowCollectionTutorial();
    }

    private void CheckShowCollectionTutorial()
    {
        // The tutorial shows only while it is allowed and has not yet been shown.
        bool showTutorial = SaveDataManager.GetBool("can_show_collection_tutorial", false)
        && !SaveDataManager.GetBool("showed_collection", false);
        m_colletionTutorial.SetActive(showTutorial);
    }

    protected override void OnEnable ()
    {
        base.OnEnable();
        // Puts alpha back to 1 after FadeOutLogo left the logo transparent.
        m_logo.color = Color.white;

        CheckForRetentionGiveAwaysUnlocked();
        
        MonoSingleton<SpecialOfferManager>.Instance.TryShowSpecialOfferAtLocation("home", false);
    }

    private void CheckForRetentionGiveAwaysUnlocked()
    {
        PlankGameSettings gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();
        if (gameSettings != null && gameSettings.inventorySettings != null
            && gameSettings.xpSystemSettings != null
            && gameSettings.xpSystemSettings.customiseSettings != null)
        {
            // Only the first customise settings entry is read, so the list needs at least one
            // entry.
            List<InventoryItem> allItems = MonoSingleton<InventoryItemManager>.Instance.GetInventoryItemsByCategory(gameSettings.xpSystemSettings.customiseSettings[0].customiseCategories);
            if (allItems != null)
            {
                foreach (InventoryItem inventoryItem in allItems)
                {
                    // Only give-away group items the player does not own yet are considered.
                    if(inventoryItem.groupId == gameSettings.customisationSettings.retentionGiveAwayGroupName &&
                        MonoSingleton<InventoryItemManager>.Instance.GetPlayerInventoryQuantityOfInventoryItem(inventoryItem) == 0)
                    {
                        long timeToWaitForUnlock = 0;
                        // Returns false when the item has no unlock time, and the item is then
                        // skipped.
                        if (gameSettings.inventorySettings.GetTimeForRetentionUnlockInventoryItem(inventoryItem.code, ref timeToWaitForUnlock))
                        {
                            long currentTime = Date.GetEpochTimeMills();
                            long installDate = MonoSingleton<UseStatsManager>.Instance.GetInstallTime();
                            // The time since install must be strictly greater than the wait. For
                            // example, a wait of 86400000 with an install 90000000 ago grants the
                            // item.
                            if (currentTime - installDate > timeToWaitForUnlock)
                            {
                                // Granting one unit makes the owned quantity nonzero, so later
                                // enables skip this item.
                                MonoSingleton<MutationHistoryManager>.Instance.DoInventoryTransaction(inventoryItem.code, 1);
                                MonoSingleton<NotificationRefresher>.Instance.SendLocalNotification(inventoryItem.clientID, "inventory");
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region Settings_Panel
    public void OnStartPressed ()
    {
        // Stops the player from leaving for the shop while the start is pending.
        m_customiseButton.enabled = false;
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.MENU_START);
        Invoke(TriggerStartButtonInterstitial, DELAY_AFTER_START_PRESSED);
    }

    private void TriggerStartButtonInterstitial()
    {
        MonoSingleton<AdsManager>.Instance.TryToShowInterstitial("interstitial_play", () =>
        {
            if (!m_started)
            {
                m_started = true;

                StartCoroutine(FadeOutLogo());

                GameEvents.SendStartEvent();
            }
        });
    }

    public void OnSettingsPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);

        m_settingsWidget.SetActive(true);
    }

    public void OnCustomisePressed()
    {
        Dispatcher.SendEvent("cosmetics_pressed");
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);

        PlankScreenManager.ReplaceScreen(ScreenID.SHOP_SCREEN, false);
    }
    #endregion

    #region Fading
    private IEnumerator FadeOutLogo()
    {
        // Alpha drops by 0.1 per frame, so it goes from 1 to 0 in about ten frames. Max clamps it
        // at 0, and the loop ends when the alpha is approximately zero.
        while (!Mathf.Approximately(m_logo.color.a, 0))
        {
            yield return null;

            Color colour = m_logo.color;
            colour.a = Mathf.Max(colour.a - 0.1f, 0f);
            m_logo.color = colour;
        }

        // The gameplay screen replaces this one only after the logo is fully transparent.
        PlankScreenManager.ReplaceScreen(ScreenID.GAMEPLAY_SCREEN);
    }
    #endregion
}
