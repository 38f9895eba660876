/*
 * Drives the settings popup. On enable it plays the appear animation and sets the sound and haptic
 * switches to the current manager state. The close button plays the disappear animation before
 * deactivating the object, which in turn runs OnDisable. Buttons that leave the app first check
 * for a network connection and show the no-connection popup instead when offline. Toggles flip the
 * setting in the audio or haptic manager, then read the new value back to choose the switch
 * animation and click sound.
 */
using Core.Audio;
using Core.Utils;
using Core.Analytics;
using Core.Localisation;
using Evrario.Market;
using UnityEngine;
using UnityEngine.UI;
using PlankServerObjects;
using Core.GDPR;

public class SettingsWidget : BaseBehaviour
{

    private const string ANIM_OFF = "Off";
    private const string ANIM_ONTOOFF = "OnToOff";
    private const string ANIM_OFFTOON = "OffToOn";
    private const string ANIM_ON = "On";
    private const string CROSSPROMO_LOCATION = "settings";
    private const string ANIM_SETTINGSAPPEAR = "SettingsAppear";
    private const string ANIM_SETTINGSDISAPPEAR = "SettingsDisappear";

    [SerializeField]
    private Transform m_crossPromoContainer;

    [SerializeField]
    private GameObject m_crossPromoModel;

    [SerializeField]
    private UI.UIAnimator m_soundToggle;

    [SerializeField]
    private UI.UIAnimator m_hapticToggle;

    [SerializeField]
    private GameObject m_hapticToggleGroup;

    [SerializeField]
    private GameObject m_restorePurchases;

    [SerializeField]
    private UI.UIAnimator m_anim;

    private GameObject m_crossPromotionObject;

    protected override void Awake()
    {
        base.Awake();
        // The restore-purchases button is shown only on iPhone builds; every other platform hides
        // it.
        m_restorePurchases.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        GenerateCrossPromotion();
        // This must run before ConfigureHaptic, which checks activeInHierarchy. On a device
        // without haptics the group is hidden, so that switch is left unanimated.
        m_hapticToggleGroup.SetActive(HapticFeedbackManager.Instance.DeviceSupportsHaptic());
        
        m_anim.PlayAnimation(ANIM_SETTINGSAPPEAR);
        // Uses the resting On/Off clips, not the transition ones, so each switch shows its state
        // without animating a change.
        ConfigureSound();
        ConfigureHaptic();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        DestroyCrossPromotion();
    }

    public void RestorePurchases()
    {
        // NotReachable is the only value treated as offline; any other reachability counts as
        // connected.
        bool hasConnection = (Application.internetReachability != NetworkReachability.NotReachable);
        if (!hasConnection)
        {
            Core.Utils.PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
        }
        else
        {
            ProductManager.Instance.RestorePurchases();
        }
    }

    public void OnMailPressed()
    {
        bool hasConnection = (Application.internetReachability != NetworkReachability.NotReachable);
        if (!hasConnection)
        {
            Core.Utils.PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
        }
        else
        {
            AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, (int)AudioManager.ChannelGroup.UI);
            CreateFeedbackEmail();
        }
    }

    public void OnTwitterPressed()
    {
        bool hasConnection = (Application.internetReachability != NetworkReachability.NotReachable);
        if (!hasConnection)
        {
            Core.Utils.PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
        }
        else
        {
            AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, (int)AudioManager.ChannelGroup.UI);
            OpenEllavioTwitter();
        }
    }

    public void OnFacebookPressed()
    {
        Debug.Break();
        bool hasConnection = (Application.internetReachability != NetworkReachability.NotReachable);
        if (!hasConnection)
        {
            Core.Utils.PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
        }
        else
        {
            AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, (int)AudioManager.ChannelGroup.UI);
            OpenEllavioFacebook();
        }
    }

    public void OnClosePressed()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_BACK, (int)AudioManager.ChannelGroup.UI);

        // Deactivation waits for the disappear animation's finish callback, and the resulting
        // OnDisable destroys any cross-promotion object.
        m_anim.PlayAnimation(ANIM_SETTINGSDISAPPEAR, () =>
            {
                gameObject.SetActive(false);
            });
    }

    public void ConfigureSound()
    {
        m_soundToggle.PlayAnimation(AudioManager.Instance.AudioEnabled ? ANIM_ON : ANIM_OFF);
    }

    public void ConfigureHaptic()
    {
        if (m_hapticToggle.gameObject.activeInHierarchy)
        {
            m_hapticToggle.PlayAnimation(HapticFeedbackManager.Instance.HapticEnabled ? ANIM_ON : ANIM_OFF);
        }
    }

    public void OnSoundTogglePressed()
    {
        // The new state is read back from the manager rather than computed here, so the click
        // sound and the OffToOn or OnToOff clip follow the value the manager holds after the call.
        AudioManager.Instance.SetAudioEnable(!AudioManager.Instance.AudioEnabled, true, true);
        if (AudioManager.Instance.AudioEnabled)
        {
            AudioManager.Instance.PlayOneShot(AudioClips.MENU_TOGGLE_ON);
            m_soundToggle.PlayAnimation(ANIM_OFFTOON);
        }
        else
        {
            AudioManager.Instance.PlayOneShot(AudioClips.MENU_TOGGLE_OFF);

            m_soundToggle.PlayAnimation(ANIM_ONTOOFF);
        }
    }

    public void OnHapticTogglePressed()
	{
        // Follows the same read-back flow as OnSoundTogglePressed, with the click sounds sent to
        // the UI channel group.
        HapticFeedbackManager.Instance.SetHapticEnable(!HapticFeedbackManager.Instance.HapticEnabled, true);
        if (HapticFeedbackManager.Instance.HapticEnabled)
        {
            AudioManager.Instance.PlayOneShot(AudioClips.MENU_TOGGLE_ON, (int)AudioManager.ChannelGroup.UI);
            m_hapticToggle.PlayAnimation(ANIM_OFFTOON);
        }
        else
        {
            AudioManager.Instance.PlayOneShot(AudioClips.MENU_TOGGLE_OFF, (int)AudioManager.ChannelGroup.UI);

            m_hapticToggle.PlayAnimation(ANIM_ONTOOFF);
        }
    }

    private void GenerateCrossPromotion()
    {
    }

    private void DestroyCrossPromotion()
    {
        // The null check lets this run on every disable, including when no cross-promotion object
        // exists.
        if (m_crossPromotionObject != null)
        {
            Destroy(m_crossPromotionObject);
        }
    }

    private void CreateFeedbackEmail()
    {
        var playerId = PlayerHandler.Instance.GetPlayerID();
        string gameName = TextManager.Get("Generic.GameName");
        // The recipient is formatted with the game name but not escaped, while the subject and
        // body go through MyEscapeURL. The body is formatted with the player ID, so the message
        // carries it.
        string emailRecipient = string.Format(TextManager.Get("Feedback.EmailRecipient"), gameName);
        string emailSubject = MyEscapeURL(string.Format(TextManager.Get("Feedback.EmailSubject"), gameName));
        string emailBody = MyEscapeURL(string.Format(TextManager.Get("Feedback.EmailBody"), playerId));
        string url = "mailto:" + emailRecipient + "?subject=" + emailSubject + "&body=" + emailBody;
        Application.OpenURL(url);

        // This literal matches Events.EMAIL_FEEDBACK_CLICKED.
        Dispatcher.SendEvent("email_feedback_clicked");
    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    private void OpenEllavioTwitter()
    {
        Application.OpenURL("https://social.example/twitter");
        Dispatcher.SendEvent("twitter_clicked");
    }

    private void OpenEllavioFacebook()
    {
        AudioManager.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE);
        Application.OpenURL("https://social.example/facebook");
        Dispatcher.SendEvent("facebook_clicked");		
    }
}
