/*
 * Shows a short-lived score popup. Configure fills in the grade text and score and picks one of
 * three animations, and ConfigureBonus plays the bonus-collected one. Start schedules the object's
 * own destruction two seconds later, whether or not the animation has finished.
 */
using Core.Utils;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScoringFlavour : BaseBehaviour
{
    private const string ANIM_COMBOMESSAGE = "ComboMessage";
    private const string ANIM_PERFECTMESSAGE = "PerfectMessage";
    private const string ANIM_LESSTHANPERFECTMESSAGE = "LessThanPerfectMessage";
    private const string ANIM_BONUSPRIZECOLLECTED = "BonusPrizeCollected";

    [SerializeField]
    private Text m_text;

    [SerializeField]
    private Text m_score;

    [SerializeField]
    private Text m_combo;

    [SerializeField]
    private UI.UIAnimator m_anim;
    
    protected override void Start()
    {
        base.Start();
        StartCoroutine(KillMe());
    }

    private IEnumerator KillMe()
    {
        yield return new WaitForSeconds(2.0f);
        Destroy(gameObject);
    }

    public void Configure(int score, ScoreMarker.Grade grade, int perfectCombo, System.Action onFinish = null)
    {
        m_text.text = ScoreMarker.LocalisedString(grade);
        // For example, a score of 50 shows "+50".
        m_score.text = "+" + score;
        if(perfectCombo > 0)
        {
            m_anim.PlayAnimation(ANIM_COMBOMESSAGE, onFinish);
            // perfectCombo counts the perfects before this one, so 2 shows "x3". A combo always
            // takes the combo animation, whatever the grade.
            m_combo.text = "x" + (perfectCombo + 1).ToString();
        }
        else
        {
            if(grade == ScoreMarker.Grade.PERFECT)
            {
                m_anim.PlayAnimation(ANIM_PERFECTMESSAGE, onFinish);
            }
            else
            {
                m_anim.PlayAnimation(ANIM_LESSTHANPERFECTMESSAGE, onFinish);
            }
            
        }

    }

    public void ConfigureBonus(System.Action onFinish = null)
    {
        m_anim.PlayAnimation(ANIM_BONUSPRIZECOLLECTED, onFinish);
    }
}
