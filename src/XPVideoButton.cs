/*
 * Clicking plays a UI sound, then requests a user-initiated video ad tagged "reward_xp_video" and
 * handles its result in a callback. A finished video grants XP equal to the next-level XP value
 * minus the current XP, then hides this button. A no-internet failure opens a connection popup.
 */
using Core.Utils;
using UnityEngine;

public class XPVideoButton : BaseBehaviour
{
    [SerializeField]
    private UI.Screen m_rewardScreen;

    [SerializeField]
    private string m_category;

    private const string XP_VIDEO_BUTTON_LOCATION = "xp_video_button_location";

    public void OnPressed()
    {
        MonoSingleton<Core.Audio.AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, (int)Core.Audio.AudioManager.ChannelGroup.UI, 1f);

        MonoSingleton<Core.Ads.AdsManager>.Instance.ShowUserRequestedAd((result) => 
        {
            switch(result)
            {
                case Core.Ads.AdsManager.VideoResult.Finished:
                    {
                        // For example, a next-level value of 500 with 320 XP held gives 180, which
                        // is then granted.
                        int neededXP = MonoSingleton<Core.XP.XPManager>.Instance.GetNextLevelXPForLevel() - MonoSingleton<Core.XP.XPManager>.Instance.GetXP();
                        MonoSingleton<Core.XP.XPManager>.Instance.GiveXP( neededXP );
                        gameObject.SetActive(false);
                        
                        break;
                    }
                case Core.Ads.AdsManager.VideoResult.Failed:
                    // A plain failure does nothing, so the button stays visible for another try.
                    break;
                case Core.Ads.AdsManager.VideoResult.FailedNoInternet:
                    PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection", null);
                    break;
            }
        }, "reward_xp_video");

    }
}
