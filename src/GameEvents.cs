/*
 * Holds the game's static events, each paired with a Send method that raises it. Every Send method
 * checks for subscribers first, so raising an event nobody listens to does nothing. Because the
 * events are static, a subscribed component keeps being called until it unsubscribes. This is why
 * the components shown pair += in Awake with -= in OnDestroy.
 */
using UnityEngine;

public class GameEvents
{

    public delegate void EventDelegate();
    public delegate void EventFollowControllerDelegate(FollowController followController);
    public delegate void MadeItDelegate(int score, ScoreMarker.Grade grade, bool side, int perfectCombo);
    public delegate void EventIntDelegate(int param);
    public delegate void EventItemDelegate(PlayerModelAccessor param, bool locked);

    /// <summary>
    /// Listeners receive the consecutivePerfects value passed to SendPerfectEvent, unchanged.
    /// </summary>
    public static event EventIntDelegate Perfect;
    public static void SendPerfectEvent(int consecutivePerfects)
    {
        if (Perfect != null)
        {
            Perfect(consecutivePerfects);
        }
    }

    public static event MadeItDelegate MadeIt;
    /// <summary>
    /// perfectCombo defaults to zero, so callers that omit it report no combo.
    /// </summary>
    public static void SendMadeItEvent(int score, ScoreMarker.Grade grade, bool side, int perfectCombo = 0)
    {
        if (MadeIt != null)
        {
            MadeIt(score, grade, side, perfectCombo);
        }
    }

    public static event EventDelegate StartGame;
    public static void SendStartEvent()
    {
        if (StartGame != null)
        {
            StartGame();
        }
    }

    /// <summary>
    /// AnimalNotificationWidget destroys itself on this event without playing its exit animation.
    /// </summary>
    public static event EventDelegate GameOver;
    public static void SendGameOverEvent()
    {
        if (GameOver != null)
        {
            GameOver();
        }
    }

    public static event EventDelegate Reset;
    public static void SendResetEvent()
    {
        if (Reset != null)
        {
            Reset();
        }
    }

    public static event EventDelegate ScoreUpdated;
    public static void SendScoreUpdatedEvent()
    {
        if (ScoreUpdated != null)
        {
            ScoreUpdated();
        }
    }

    public static event EventDelegate ShowTapeMeasure;
    public static void SendShowTapeMeasureEvent()
    {
        if (ShowTapeMeasure != null)
        {
            ShowTapeMeasure();
        }
    }

    public static event EventDelegate StartTutorial;
    public static void SendStartTutorialEvent()
    {
        if (StartTutorial != null)
        {
            StartTutorial();
        }
    }

    public static event EventDelegate EndTutorial;
    public static void SendEndTutorialEvent()
    {
        if (EndTutorial != null)
        {
            EndTutorial();
        }
    }

    /// <summary>
    /// Cage listens here to remove cages whose animal was already freed.
    /// </summary>
    public static event EventDelegate Continue;
    public static void SendContinueEvent()
    {
        if (Continue != null)
        {
            Continue();
        }
    }

    public static event EventDelegate Failed;
    public static void SendFailedEvent()
    {
        if (Failed != null)
        {
            Failed();
        }
    }

    public static event EventDelegate BonusCollected;
    public static void SendBonusCollectedEvent()
    {
        if (BonusCollected != null)
        {
            BonusCollected();
        }
    }
    /// <summary>
    /// The locked flag tells listeners whether the selected model is still locked.
    /// </summary>
    public static event EventItemDelegate SelectedItem;
    public static void SendSelectedItemEvent(PlayerModelAccessor item, bool locked)
    {
        if (SelectedItem != null)
        {
            SelectedItem(item, locked);
        }
    }

    /// <summary>
    /// BonusPrize re-evaluates whether its prize still needs an ad when this event fires.
    /// </summary>
    public static event EventDelegate NoAdsBought;
    public static void SendNoAdsBoughtEvent()
    {
        if (NoAdsBought != null)
        {
            NoAdsBought();
        }
    }

    public static event EventDelegate ArrivedAtPlatform;
    public static void SendArrivedAtPlatformEvent()
    {
        if (ArrivedAtPlatform != null)
        {
            ArrivedAtPlatform();
        }
    }

    /// <summary>
    /// Every Cage subscribed at that moment opens and saves its animal as unlocked, not just one.
    /// </summary>
    public static event EventDelegate PlankHitPlatform;
    public static void SendPlankHitPlatformEvent()
    {
        if (PlankHitPlatform != null)
        {
            PlankHitPlatform();
        }
    }

    /// <summary>
    /// Both animal events pass the FollowController involved, so listeners can act on that
    /// follower.
    /// </summary>
    public static event EventFollowControllerDelegate AnimalUnlocked;
    public static void SendAnimalUnlockedEvent(FollowController followController)
    {
        if (AnimalUnlocked != null)
        {
            AnimalUnlocked(followController);
        }
    }

    public static event EventFollowControllerDelegate AnimalUnlockAnimComplete;
    public static void SendAnimalUnlockAnimCompleteEvent(FollowController followController)
    {
        if (AnimalUnlockAnimComplete != null)
        {
            AnimalUnlockAnimComplete(followController);
        }
    }
}
