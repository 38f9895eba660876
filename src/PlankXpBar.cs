/*
 * Shows the current XP, truncated to a whole number, next to the XP total needed for the next
 * level.
 */
using Core.Utils;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Core.XP;

public class PlankXpBar : XPBar
{
    protected override void SetText(float textValue){
        int xpForNextSlider = MonoSingleton<XPManager>.Instance.GetNextLevelXPForLevel();

        m_XPText.text = "" + (int)textValue;
        m_xpBarText.text = "" + xpForNextSlider;
    }
}
