using Core.Utils;
using Core.XP;

namespace UI
{
    /// <summary>
    /// A screen with the XP bar. When the XP reaches the next level's threshold the level goes up
    /// and, while items are left to win, the XP reward screen opens with the level-up reward.
    /// </summary>
    public class XPBarScreen : Screen
    {
        private bool m_rewardOpen;

        protected override void Update()
        {
            base.Update();
            XPManager xpManager = MonoSingleton<XPManager>.Instance;
            if (!m_rewardOpen && xpManager.CanLevelUp())
            {
                xpManager.LevelUp();
                if (!xpManager.HasUnlockedAllItems())
                {
                    m_rewardOpen = true;
                    XPRewardScreen rewardScreen = PlankScreenManager.PushScreen(ScreenID.XP_REWARD_SCREEN).GetComponent<XPRewardScreen>();
                    rewardScreen.Config(() =>
                    {
                        ScreenManager.Instance.PopScreen();
                        m_rewardOpen = false;
                    }, null, false, true);
                }
            }
        }
    }
}
