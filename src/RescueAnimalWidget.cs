/*
 * Shows a message while the rescue animation plays. When the animation reports it has ended, it
 * invokes the given callback and then destroys itself.
 */
using System;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class RescueAnimalWidget : MonoBehaviour
{
    private const string ANIM_RESCUESEQUENCE = "RescueSequence";

    [SerializeField]
    private Text m_text;

    [SerializeField]
    private UIAnimator m_anim;

    private Action m_callback;

    public void Configure(string text, Action callback){
        m_text.text = text;
        m_callback = callback;

        // The callback must not be null, because Die invokes it directly before destroying the
        // widget.
        m_anim.PlayAnimation(ANIM_RESCUESEQUENCE, Die);
    }

    private void Die(){
        // callback
        m_callback.Invoke();

        // kill itself
        Destroy(gameObject);
    }
}
