/*
 * Sets the score text and whether Continue is visible each time the screen is enabled, and turns
 * the two button presses into Gameplay calls, with Continue going through a user-requested
 * rewarded video first.
 */
using Core.Ads;
using Core.Utils;
using UI;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The end of a game: its score, Continue once per game after a rewarded video, and Home.
/// </summary>
public class ResultScreen : UI.Screen
{
    [SerializeField] private Text m_scoreText;
    [SerializeField] private GameObject m_continueButton;

    protected override void OnEnable()
    {
        base.OnEnable();
        m_scoreText.text = Gameplay.Instance.GetScore().ToString();
        m_continueButton.SetActive(Gameplay.Instance.CanContinue());
    }

    public void OnContinuePressed()
    {
        // Only a finished video pops this screen and continues the game. No internet shows a
        // popup, and any other result leaves the screen as it is.
        AdsManager.Instance.ShowUserRequestedAd(result =>
        {
            if (result == AdsManager.VideoResult.Finished)
            {
                ScreenManager.Instance.PopScreen();
                Gameplay.Instance.Continue();
            }
            else if (result == AdsManager.VideoResult.FailedNoInternet)
            {
                PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
            }
        }, "ad_video_continue");
    }

    public void OnHomePressed()
    {
        Gameplay.Instance.Home();
    }
}
