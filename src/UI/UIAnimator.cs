using System;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Plays named states on the Animator beside it and calls back once a state has played
    /// through.
    /// </summary>
    public class UIAnimator : BaseBehaviour
    {
        private string m_currentAnim;
        private Action m_onComplete;

        /// <summary>
        /// The state already playing carries on unless restart is set; the callback is replaced
        /// either way.
        /// </summary>
        public void PlayAnimation(string animName, Action onComplete = null, int layer = 0, bool restart = false)
        {
            if (restart || animName != m_currentAnim)
            {
                GetComponent<Animator>().Play(animName, layer, 0f);
            }
            m_currentAnim = animName;
            m_onComplete = onComplete;
        }

        public string GetCurrentAnim()
        {
            return m_currentAnim;
        }

        public void SetAnimatorSpeed(float speed)
        {
            GetComponent<Animator>().speed = speed;
        }

        protected override void Update()
        {
            base.Update();
            if (m_onComplete != null && GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1f)
            {
                Action onComplete = m_onComplete;
                m_onComplete = null;
                onComplete();
            }
        }
    }
}
