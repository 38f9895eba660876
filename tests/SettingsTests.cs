/*
 * Drives the settings widget opened from the start screen and checks what it changes: the saved
 * sound setting and its toggle animation, the feedback mail link, iPhone-only haptics and restore,
 * offline popups, and the No Ads purchase. A Restart after each change checks what was saved, and
 * toggle states are read as UIAnimator states through Harness.Anim.
 */
using System.Linq;
using Core.Audio;
using Core.Utils;
using Evrario.Market;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    private static SettingsWidget OpenSettings()
    {
        Harness.Find<StartScreen>().OnSettingsPressed();
        Engine.Step();
        return Harness.Find<SettingsWidget>();
    }

    [Fact]
    public void SoundStaysOffAfterARestartAndMailOpensAFeedbackMessage()
    {
        Harness.Boot();
        SettingsWidget settings = OpenSettings();
        Assert.Equal("On", Harness.Anim("SoundToggle"));

        settings.OnSoundTogglePressed();
        Assert.Equal("OnToOff", Harness.Anim("SoundToggle"));
        settings.OnMailPressed();
        string id = PlayerHandler.Instance.GetPlayerID();
        // The feedback link ends with the player's ID after a percent-encoded label, read fresh
        // from PlayerHandler.
        Assert.Equal("mailto:feedback@example.com?subject=Plank%20feedback&body=Player%20id%3A%20" + id, Application.openedURLs.Last());
        settings.OnClosePressed();
        Engine.Wait(1f);
        Assert.Null(Engine.Find("Settings"));

        Harness.Restart();
        OpenSettings();
        Assert.False(AudioManager.Instance.AudioEnabled);
        Assert.Equal("Off", Harness.Anim("SoundToggle"));
    }

    [Fact]
    public void HapticsAndRestoreAreOfferedOnIPhonesOnly()
    {
        Harness.Boot();
        OpenSettings();
        Assert.Null(Engine.Find("HapticToggle"));
        Assert.Null(Engine.Find("RestorePurchases"));

        // The platform is changed before Restart, which rebuilds the scene on the same save; only
        // then are the haptic toggle and restore button expected to exist.
        Application.platform = RuntimePlatform.IPhonePlayer;
        Harness.Restart();
        OpenSettings().OnHapticTogglePressed();
        Assert.Equal("OnToOff", Harness.Anim("HapticToggle"));
        Harness.Find<SettingsWidget>().RestorePurchases();
        Assert.True(Harness.Logged("restore purchases"));
        Harness.Restart();
        Assert.False(HapticFeedbackManager.Instance.HapticEnabled);
    }

    [Fact]
    public void OfflineEachButtonShowsTheNoConnectionPopupInstead()
    {
        Harness.Boot();
        SettingsWidget settings = OpenSettings();
        Application.internetReachability = NetworkReachability.NotReachable;

        settings.OnMailPressed();
        settings.OnTwitterPressed();
        settings.OnFacebookPressed();
        Harness.Find<NoAdsButton>().OnNoAdsPressed();
        Engine.Step();

        // Four offline presses stack four popups, and no URL is opened or store purchase logged.
        // Pressing button 0 on one popup closes just that one, leaving 3.
        Assert.Equal(4, Engine.SceneComponents(true).OfType<PopupNoConnection>().Count());
        Assert.Empty(Application.openedURLs);
        Assert.False(Harness.Logged("Store: buy"));
        Harness.Find<PopupNoConnection>().OnButtonPressed(0);
        Engine.Step();
        Assert.Equal(3, Engine.SceneComponents(true).OfType<PopupNoConnection>().Count());
    }

    [Fact]
    public void NoAdsStaysOnSaleUntilTheStoreAnswersPaid()
    {
        Harness.Boot();
        NoAdsButton noAds = Harness.Find<NoAdsButton>();
        noAds.OnNoAdsPressed();
        Assert.True(noAds.gameObject.activeSelf);
        Assert.False(ProductManager.Instance.HasPurchasedNoAds());
        Assert.NotNull(Engine.Find("BonusVideoIcon"));

        // Until the store answers paid, a press leaves the button, the ownership flag and the
        // bonus video icon unchanged. After AnswerPaid the button hides and both video icons go.
        ProductManager.Instance.AnswerPaid();
        noAds.OnNoAdsPressed();

        Assert.False(noAds.gameObject.activeSelf);
        Assert.Null(Engine.Find("BonusVideoIcon"));
        Assert.Null(Engine.Find("FreePrizeVideoIcon"));
    }
}
