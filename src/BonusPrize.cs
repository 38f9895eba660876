/*
 * Drives a bonus prize button that opens an XP reward screen, normally after the player watches a
 * rewarded ad. The button shows only while the saved flag bonus_prize_available is set and an ad
 * can be offered, and it refreshes whenever ad availability changes. Players who bought no-ads
 * skip the ad when the server settings allow it, and the video icon is then hidden. Claiming the
 * prize clears the flag and stores the claim time. The whole object is destroyed once every item
 * has been unlocked through XP.
 */
using Core.Ads;
using Core.Audio;
using Core.Events;
using Core.Utils;
using Core.XP;
using Evrario.Market;
using UI;
using UnityEngine;
using Screen = UI.Screen;

public class BonusPrize : BaseBehaviour
{
    [SerializeField] private Screen m_rewardScreen;
    [SerializeField] private string m_category;

    [SerializeField] private GameObject m_videoIcon;
    [SerializeField] private GameObject m_activeObject;

    /// <summary>
    /// True unless the player bought no-ads and the settings let no-ads open the prize directly. It
    /// stays false until Start calls SetupAdViewRequirement.
    /// </summary>
    private bool m_requiresAdView;

    protected override void Start()
    {
        base.Start();

        // Running this before SetupAdViewRequirement is harmless, because passing true skips the
        // only branch that reads m_requiresAdView.
        UpdateButtonState(true);

        HandleUnlockedModel();

        SetupAdViewRequirement();
    }

    private void NoAdsBought()
    {
        SetupAdViewRequirement();
    }

    private void SetupAdViewRequirement()
    {
        PlankServerObjects.PlankGameSettings settings = PlankGameSettingsManager.Instance.GetGameSettings();

        bool HasPurchasedNoAds = ProductManager.Instance.HasPurchasedNoAds();
        bool NoAdsOverrides = settings.noAdsSettings.openSpecialPrize;

        m_requiresAdView = !(HasPurchasedNoAds && NoAdsOverrides);

        m_videoIcon.SetActive(m_requiresAdView);
    }

    protected override void Awake()
    {
        base.Awake();
        UIEvents.XPRewardClosed += HandleUnlockedModel;
        AdEvents.RewardAdAvailability += UpdateButtonState;
        GameEvents.NoAdsBought += NoAdsBought;
    }

    private void HandleUnlockedModel()
    {
        if (XPManager.Instance.HasUnlockedAllItems())
        {
            Destroy(gameObject);
        }
    }

    private void UpdateButtonState(bool available = true)
    {
        if (!available && m_requiresAdView)
        {
            // disable the button
            m_activeObject.SetActive(false);
            return;
        }

        bool adAvailable = AdsManager.Instance.CanShowUserRequestedAd("reward_bonus_prize")
                           || Application.internetReachability == NetworkReachability.NotReachable;

        bool active = SaveDataManager.GetBool("bonus_prize_available") && adAvailable;
        m_activeObject.SetActive(active);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIEvents.XPRewardClosed -= HandleUnlockedModel;
        AdEvents.RewardAdAvailability -= UpdateButtonState;
        GameEvents.NoAdsBought -= NoAdsBought;
    }

    public void OnActivePressed()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, (int)AudioManager.ChannelGroup.UI);

        if (!m_requiresAdView)
        {
            GiveReward();
            return;
        }

        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
        }
        else
        {
            AdsManager.Instance.ShowUserRequestedAd(result =>
            {
                // Skipped or failed ads give nothing; only a finished video pays out.
                if (result != AdsManager.VideoResult.Finished)
                {
                    return;
                }

                GiveReward();
            }, "reward_bonus_prize");
        }
    }

    private void GiveReward()
    {
        Screen screen = ScreenManager.Instance.PushScreen(m_rewardScreen, false);

        XPRewardScreen rewardScreen = screen.gameObject.GetComponent<XPRewardScreen>();
        rewardScreen.SetBoxColour(XPRewardScreen.BoxColours.PINK);
        rewardScreen.Config(() =>
            {
                ScreenManager.Instance.PopScreen();
            },
            null,
            false,
            true);

        // Clearing the flag before UpdateButtonState makes that call hide the button. The stored
        // epoch milliseconds mark when the prize was last claimed.
        SaveDataManager.SetBool("bonus_prize_available", false);
        SaveDataManager.SetLong("time_since_last_prize", Date.GetEpochTimeMills());

        UpdateButtonState();
    }
}
