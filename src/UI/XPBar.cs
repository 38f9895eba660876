using System;
using Core.Utils;
using Core.XP;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Shows the player's XP, filling up to it at m_fillSpeed XP a second. InterruptBar stops the
    /// fill, at its end when asked, and calls back.
    /// </summary>
    public class XPBar : BaseBehaviour
    {
        [SerializeField] protected Text m_XPText;
        [SerializeField] protected Text m_xpBarText;
        [SerializeField] private float m_fillSpeed = 200f;

        private float m_shownXP;

        protected override void Update()
        {
            base.Update();
            float xp = MonoSingleton<XPManager>.Instance.GetXP();
            m_shownXP = m_shownXP < xp ? Mathf.Min(m_shownXP + m_fillSpeed * Time.deltaTime, xp) : xp;
            SetText(m_shownXP);
        }

        protected virtual void SetText(float textValue)
        {
            m_XPText.text = "" + (int)textValue;
        }

        public void InterruptBar(Action callback, bool complete)
        {
            if (complete)
            {
                m_shownXP = MonoSingleton<XPManager>.Instance.GetXP();
                SetText(m_shownXP);
            }
            callback();
        }
    }
}
