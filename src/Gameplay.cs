using System;
using System.Collections.Generic;
using Core.Localisation;
using Core.Utils;
using Core.XP;
using PlankServerObjects;
using UI;
using UnityEngine;

/// <summary>
/// Runs a game. The player holds to grow a plank toward the next platform and lets go to lay it.
/// A plank whose end lies on the platform scores by how near the centre it ends, and the player
/// walks across; any other plank drops the player, and the game is over. A game can be continued
/// once.
/// </summary>
public class Gameplay : MonoSingleton<Gameplay>
{
    private enum State
    {
        IDLE,
        READY,
        GROWING,
        WALKING,
        FALLING,
        OVER
    }

    private const float FALL_TIME = 1.5f;

    /// <summary>
    /// Points by ScoreMarker.Grade: PERFECT, GREAT, GOOD, OKAY, NONE.
    /// </summary>
    private static readonly int[] POINTS = { 5, 3, 2, 1, 0 };

    [SerializeField] private PlayerPawn m_player;
    [SerializeField] private Platform m_startPlatform;
    [SerializeField] private Platform m_platformPrefab;
    [SerializeField] private TapeMeasure m_tapeMeasure;
    [SerializeField] private ScoringFlavour m_scoringFlavourPrefab;
    [SerializeField] private MultiplierText m_multiplierTextPrefab;
    [SerializeField] private AnimalNotificationWidget m_animalNotificationPrefab;
    [SerializeField] private RescueAnimalWidget m_rescueAnimalPrefab;
    [SerializeField] private float m_minDistance = 2.5f;
    [SerializeField] private float m_maxDistance = 4f;
    [SerializeField] private float m_growSpeed = 3f;
    [SerializeField] private float m_walkSpeed = 4f;

    private State m_state;
    private List<Platform> m_platforms = new List<Platform>();
    private Platform m_currentPlatform;
    private Platform m_nextPlatform;
    private AnimalNotificationWidget m_animalNotification;
    private bool m_platformSide;
    private int m_numPlatforms;
    private int m_score;
    private int m_scoreGivenAsXP;
    private int m_perfectCombo;
    private float m_plankLength;
    private bool m_plankHit;
    private Vector3 m_walkTarget;
    private float m_fallTimer;
    private bool m_continued;
    private bool m_paused;

    public bool CurrentPlatformSide { get { return m_platformSide; } }

    public int GetNumPlatforms()
    {
        return m_numPlatforms;
    }

    public PlayerPawn GetPlayerPawn()
    {
        return m_player;
    }

    public int GetScore()
    {
        return m_score;
    }

    public bool CanContinue()
    {
        return !m_continued;
    }

    protected override void Init()
    {
        MonoSingleton<FTUE>.Instance.Touch();
        GameEvents.StartGame += HandleStartGame;
        GameEvents.BonusCollected += HandleBonusCollected;
        GameEvents.AnimalUnlocked += HandleAnimalUnlocked;
        InputEvents.Input += HandleInput;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.StartGame -= HandleStartGame;
        GameEvents.BonusCollected -= HandleBonusCollected;
        GameEvents.AnimalUnlocked -= HandleAnimalUnlocked;
        InputEvents.Input -= HandleInput;
    }

    /// <summary>
    /// The gameplay screen, where the touch area is; null while it is not up.
    /// </summary>
    private Transform Hud()
    {
        InputTouchArea touchArea = FindObjectOfType<InputTouchArea>();
        return touchArea == null ? null : touchArea.transform.parent;
    }

    private Vector3 Direction()
    {
        return m_platformSide ? Vector3.right : Vector3.forward;
    }

    private Vector3 PlankStart()
    {
        return m_currentPlatform.transform.position + Direction() * m_currentPlatform.GetOffset();
    }

    private Vector3 OnLevel(Vector3 position)
    {
        return new Vector3(position.x, m_player.transform.position.y, position.z);
    }

    private void HandleStartGame()
    {
        m_numPlatforms = 0;
        m_score = 0;
        m_scoreGivenAsXP = 0;
        m_perfectCombo = 0;
        m_continued = false;
        m_currentPlatform = m_startPlatform;
        SpawnNextPlatform();
    }

    /// <summary>
    /// The next platform goes on a random side, and the player turns to face it.
    /// </summary>
    private void SpawnNextPlatform()
    {
        m_platformSide = UnityEngine.Random.value < 0.5f;
        m_nextPlatform = Instantiate(m_platformPrefab);
        m_nextPlatform.transform.position = m_currentPlatform.transform.position
            + Direction() * UnityEngine.Random.Range(m_minDistance, m_maxDistance);
        m_platforms.Add(m_nextPlatform);
        m_player.RotateToFacePlatform(m_nextPlatform.transform, true);
        m_tapeMeasure.gameObject.SetActive(false);
        m_state = State.READY;
    }

    /// <summary>
    /// Counts down to the next platform whose animal is still caged.
    /// </summary>
    private void ShowAnimalNotification()
    {
        PlankGameSettings.GameplaySettings settings = PlankGameSettingsManager.Instance.GetGameSettings().gameplaySettings;
        if (!settings.usePlatformAnimals)
        {
            return;
        }
        foreach (PlankGameSettings.GameplaySettings.PlatformAnimalSettings.PlatformAnimalLocation location in settings.platformAnimalSettings.locations)
        {
            if (location.platformNumber > m_numPlatforms + 1 && !SaveDataManager.GetBool("caged_animal_unlock", location.animalID))
            {
                m_animalNotification = Instantiate(m_animalNotificationPrefab, Hud());
                m_animalNotification.Configure(location.platformNumber, location.animalID);
                return;
            }
        }
    }

    private void HandleInput(InputEvents.PressType press)
    {
        if (press == InputEvents.PressType.DOWN && m_state == State.READY && !m_paused && m_player.AllowInput())
        {
            m_state = State.GROWING;
            m_plankLength = 0f;
            m_tapeMeasure.transform.position = PlankStart();
            m_tapeMeasure.transform.rotation = Quaternion.Euler(0f, m_platformSide ? 0f : -90f, 0f);
            m_tapeMeasure.SetLength(m_plankLength);
            m_tapeMeasure.gameObject.SetActive(true);
        }
        else if (press == InputEvents.PressType.UP && m_state == State.GROWING)
        {
            LayPlank();
        }
    }

    protected override void Update()
    {
        base.Update();
        if (m_paused)
        {
            return;
        }
        if (m_state == State.READY && m_animalNotification == null && Hud() != null)
        {
            ShowAnimalNotification();
        }
        else if (m_state == State.GROWING)
        {
            m_plankLength += m_growSpeed * Time.deltaTime;
            m_tapeMeasure.SetLength(m_plankLength);
        }
        else if (m_state == State.WALKING)
        {
            m_player.Walk();
            m_player.transform.position = Vector3.MoveTowards(m_player.transform.position, m_walkTarget, m_walkSpeed * Time.deltaTime);
            bool arrived = Vector3.Distance(m_player.transform.position, m_walkTarget) < 0.001f;
            if (m_plankHit && arrived)
            {
                Arrive();
            }
            else if (!m_plankHit && (arrived || !m_player.CheckForGroundBelowMe()))
            {
                Fall();
            }
        }
        else if (m_state == State.FALLING)
        {
            m_fallTimer -= Time.deltaTime;
            if (m_fallTimer <= 0f)
            {
                GameOver();
            }
        }
    }

    /// <summary>
    /// The plank hits when its end lies within half the platform's width of the centre; the
    /// distance from the centre gives the grade. Consecutive perfects multiply the points.
    /// </summary>
    private void LayPlank()
    {
        Vector3 plankEnd = PlankStart() + Direction() * m_plankLength;
        float distance = Math.Abs(Vector3.Dot(plankEnd - m_nextPlatform.transform.position, Direction()));
        m_plankHit = distance <= m_nextPlatform.GetWidth() * 0.5f;
        if (m_plankHit)
        {
            GameEvents.SendPlankHitPlatformEvent();
            ScoreMarker.Grade grade = m_nextPlatform.GetGrade(distance);
            m_perfectCombo = grade == ScoreMarker.Grade.PERFECT ? m_perfectCombo + 1 : 0;
            int points = POINTS[(int)grade] * Math.Max(m_perfectCombo, 1);
            int combo = Math.Max(m_perfectCombo - 1, 0);
            m_score += points;
            if (m_perfectCombo > 0)
            {
                GameEvents.SendPerfectEvent(m_perfectCombo);
            }
            GameEvents.SendMadeItEvent(points, grade, m_platformSide, combo);
            Instantiate(m_scoringFlavourPrefab, Hud()).Configure(points, grade, combo);
            if (m_perfectCombo > 1)
            {
                Instantiate(m_multiplierTextPrefab, Hud()).SetMultiplier(m_perfectCombo);
            }
            m_walkTarget = OnLevel(m_nextPlatform.transform.position);
        }
        else
        {
            m_perfectCombo = 0;
            GameEvents.SendFailedEvent();
            m_walkTarget = OnLevel(plankEnd);
        }
        m_state = State.WALKING;
    }

    private void Arrive()
    {
        GameEvents.SendArrivedAtPlatformEvent();
        m_numPlatforms++;
        m_currentPlatform = m_nextPlatform;
        m_player.IdleInGame();
        SpawnNextPlatform();
    }

    private void Fall()
    {
        m_state = State.FALLING;
        m_fallTimer = FALL_TIME;
        if (Vector3.Dot(m_walkTarget - m_nextPlatform.transform.position, Direction()) < 0f)
        {
            // A plank that ends short of the next platform drops the player into the middle of the gap.
            m_player.ThrowIntoTheAbyss((PlankStart() + m_nextPlatform.transform.position - Direction() * m_nextPlatform.GetWidth() * 0.5f) * 0.5f);
        }
        else
        {
            m_player.Falling();
            m_player.ThrowForward();
        }
    }

    /// <summary>
    /// The points scored since the last game over are given as XP.
    /// </summary>
    private void GameOver()
    {
        m_state = State.OVER;
        GameEvents.SendGameOverEvent();
        MonoSingleton<XPManager>.Instance.GiveXP(m_score - m_scoreGivenAsXP);
        m_scoreGivenAsXP = m_score;
        PlankScreenManager.PushScreen(ScreenID.RESULT_SCREEN);
    }

    /// <summary>
    /// Puts the player back on the last platform reached, facing the next one.
    /// </summary>
    public void Continue()
    {
        m_continued = true;
        m_player.Reset();
        m_player.transform.position = OnLevel(m_currentPlatform.transform.position);
        GameEvents.SendContinueEvent();
        m_tapeMeasure.gameObject.SetActive(false);
        m_player.RotateToFacePlatform(m_nextPlatform.transform, true);
        m_state = State.READY;
    }

    /// <summary>
    /// Ends the game: the world goes back to the start and the start screen shows.
    /// </summary>
    public void Home()
    {
        GameEvents.SendResetEvent();
        foreach (Platform platform in m_platforms)
        {
            Destroy(platform.gameObject);
        }
        m_platforms.Clear();
        for (int i = 0; i < TrailController.Instance.NumberOfAnimalsInTrail(); i++)
        {
            Destroy(TrailController.Instance.AnimalInTrail(i));
        }
        m_player.transform.position = OnLevel(m_startPlatform.transform.position);
        m_tapeMeasure.gameObject.SetActive(false);
        m_state = State.IDLE;
        PlankScreenManager.ReplaceScreen(ScreenID.START_SCREEN);
    }

    private void HandleBonusCollected()
    {
        Instantiate(m_scoringFlavourPrefab, Hud()).ConfigureBonus();
    }

    /// <summary>
    /// Play waits while the rescue sequence shows the animal's name.
    /// </summary>
    private void HandleAnimalUnlocked(FollowController followController)
    {
        m_paused = true;
        Instantiate(m_rescueAnimalPrefab, Hud()).Configure(TextManager.Get(followController.GetAccessor().localisationKey), () => m_paused = false);
    }
}
