/*
 * Defines a scoring marker in the scene. It carries a grade set in the inspector, reports its
 * half-width from its box collider, and turns a grade into localised text.
 */
using Core.Utils;
using UnityEngine;
using Core.Localisation;

public class ScoreMarker : BaseBehaviour
{
    public enum Grade
    {
        PERFECT,
        GREAT,
        GOOD,
        OKAY,
        NONE
    }

    [SerializeField]
    private Grade m_grade;
    [SerializeField]
    private BoxCollider m_collider;

    public float GetWidth()
    {
        // Returns half of the collider's y size; for example, a size of 2 gives 1.
        return m_collider.size.y * 0.5f;
    }

    public Grade GetGrade()
    {
        return m_grade;
    }

    public static string LocalisedString(Grade grade)
    {
        switch (grade)
        {
            case Grade.PERFECT:
                return TextManager.Get("Score.Perfect");
            case Grade.GREAT:
                return TextManager.Get("Score.Great");
            case Grade.GOOD:
                return TextManager.Get("Score.Good");
            case Grade.OKAY:
                return TextManager.Get("Score.Okay");
        }

        // NONE falls through to empty text.
        return string.Empty;
    }
}
