/*
 * Shows a caged animal beside the current platform and frees it when the plank lands. Configure
 * looks up the animal, spawns its follower inside the cage and turns the cage toward the platform
 * side. A PlankHitPlatform event then plays the unlock animation, destroys the cage and saves the
 * animal as unlocked under its client ID. On Continue, a cage whose animal is already saved as
 * unlocked removes itself.
 */
using Core.Ads;
using Core.Utils;
using Evrario.Market;
using PlankServerObjects;
using UI;
using UnityEngine;

public class Cage : BaseBehaviour
{
    private const string ANIM_CAGEUNLOCK = "CageUnlock";

    [SerializeField] private UIAnimator m_anim;
    [SerializeField] private FollowController m_cagedControllerPrefab;

    private PlayerModelAccessor m_accessor;
    private PlayerModel m_cagedAnimalModel;

    protected override void Awake()
    {
        base.Awake();
        GameEvents.PlankHitPlatform += HandlePlankHitPlatform;
        GameEvents.Continue += HandleContinue;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEvents.PlankHitPlatform -= HandlePlankHitPlatform;
        GameEvents.Continue -= HandleContinue;
    }

    private void HandleContinue()
    {
        if (SaveDataManager.GetBool("caged_animal_unlock", m_accessor.clientID))
        {
            Destroy(gameObject);
        }
    }

    private void HandlePlankHitPlatform()
    {
        ThrowCage();
    }

    private void ThrowCage()
    {
        m_anim.PlayAnimation(ANIM_CAGEUNLOCK, () => 
        {
            Destroy(gameObject);
        });

        // The flag is saved immediately rather than when the animation finishes, so HandleContinue
        // and CagedAnimalCounter see the animal as unlocked right away.
        SaveDataManager.SetBool("caged_animal_unlock", m_accessor.clientID, true);
    }

    public void Configure(string animalID)
    {
        m_accessor = InventoryItemThemeManager.Instance.GetItemInformation(animalID) as PlayerModelAccessor;
        FollowController followController = Instantiate(m_cagedControllerPrefab, transform, false);

        bool platformSide = Gameplay.Instance.CurrentPlatformSide;
        // A platform side of true turns the cage +90 degrees on Y; false turns it -90.
        Quaternion rot = Quaternion.Euler(new Vector3(0f, platformSide ? 90f : -90f, 0f));
        transform.localRotation = rot;

        PlankGameSettings settings = PlankGameSettingsManager.Instance.GetGameSettings();
        PlankGameSettings.GameplaySettings gameplaySettings = settings.gameplaySettings;
        followController.Config(Gameplay.Instance.GetPlayerPawn(),
            m_accessor,
            gameplaySettings.platformAnimalSettings.spacing,
            true);
    }
}
