using System.Collections;
using UnityEngine;

/// <summary>
/// A rescued animal. A caged one waits idle in its cage until a plank hits its platform, then
/// joins the trail. A trail one follows its target, the player or the animal ahead, walking to
/// `spacing` behind it and facing the platform its target is heading for.
/// </summary>
public class FollowController : BaseBehaviour, IFollowTarget
{
    [SerializeField] private float m_walkSpeed = 4f;

    private PlayerModelAccessor m_accessor;
    private PlayerModel m_model;
    private IFollowTarget m_target;
    private IFollowTarget m_previousTarget;
    private Vector3 m_previousPosition;
    private bool m_hasStoredState;
    private float m_spacing;
    private bool m_caged;
    private bool m_joined;
    private bool m_walking;

    protected override void Awake()
    {
        base.Awake();
        GameEvents.PlankHitPlatform += HandlePlankHitPlatform;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.PlankHitPlatform -= HandlePlankHitPlatform;
    }

    public void Config(IFollowTarget target, PlayerModelAccessor accessor, float spacing, bool caged)
    {
        m_target = target;
        m_accessor = accessor;
        m_spacing = spacing;
        m_caged = caged;
        m_model = Instantiate(accessor.playerModel, transform, false);
        m_model.Configure(accessor.isFlyer, 1f);
        m_model.IdleInGame();
        if (!caged)
        {
            transform.position = target.GetPosition();
        }
    }

    public PlayerModelAccessor GetAccessor()
    {
        return m_accessor;
    }

    protected override void Update()
    {
        base.Update();
        if (m_caged || m_target == null)
        {
            return;
        }
        Vector3 toTarget = m_target.GetPosition() - transform.position;
        // A freed animal waits where it is until its target has come within spacing of it.
        m_joined |= toTarget.magnitude <= m_spacing;
        bool walking = m_joined && toTarget.magnitude > m_spacing + 0.01f;
        if (walking)
        {
            transform.position = Vector3.MoveTowards(transform.position, m_target.GetPosition() - toTarget.normalized * m_spacing, m_walkSpeed * Time.deltaTime);
        }
        if (walking != m_walking)
        {
            m_walking = walking;
            if (walking)
            {
                m_model.Walk();
            }
            else
            {
                m_model.IdleInGame();
            }
        }
        Transform platform = m_target.GetTargetPlatfrom();
        if (platform != null)
        {
            Vector3 look = platform.position - transform.position;
            transform.rotation = Quaternion.LookRotation(new Vector3(look.x, 0f, look.z), Vector3.up);
        }
    }

    /// <summary>
    /// A plank hitting the platform opens the cage: the animal joins the trail, the player shows
    /// it love, and the unlock animation completes after the heart.
    /// </summary>
    private void HandlePlankHitPlatform()
    {
        if (m_caged)
        {
            m_caged = false;
            TrailController.Instance.CreateCaged(this);
            GameEvents.SendAnimalUnlockedEvent(this);
            Gameplay.Instance.GetPlayerPawn().ShowLove(this);
            StartCoroutine(SendUnlockAnimComplete());
        }
    }

    private IEnumerator SendUnlockAnimComplete()
    {
        yield return new WaitForSeconds(PlayerPawn.HEART_DURATION);
        GameEvents.SendAnimalUnlockAnimCompleteEvent(this);
    }

    public void StoreState()
    {
        m_previousPosition = transform.position;
        m_previousTarget = m_target;
        m_hasStoredState = true;
    }

    public void Revert()
    {
        if (m_hasStoredState)
        {
            transform.position = m_previousPosition;
            m_target = m_previousTarget;
        }
    }

    public void SetTarget(FollowController target)
    {
        m_target = target;
    }

    public void SetPreviousTarget(FollowController target)
    {
        m_previousTarget = target;
    }

    /// Interface
    public Transform GetTargetPlatfrom()
    {
        return m_target == null ? null : m_target.GetTargetPlatfrom();
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }
    /// ~Interface
}
