/*
 * Keeps the chain of animal followers that trail behind the player during a run. On game start it
 * builds the chain from saved unlocks listed in the game settings: the first follower follows the
 * player and each later one follows the one before it. Animals unlocked mid-run are inserted at
 * the front. Arriving at a platform has every follower store its state, and a continue has every
 * follower revert. HandleStartGame creates the list that the other handlers read, so it must run
 * first.
 */
using Core.Utils;
using PlankServerObjects;
using System.Collections.Generic;
using UnityEngine;

public class TrailController : MonoSingleton<TrailController>
{

    [SerializeField]
    private PlayerPawn m_player;

    [SerializeField]
    private FollowController m_animalControllerPrefab;

    [SerializeField]
    private Transform m_animalContainer;

    /// <summary>
    /// Index 0 is the front. At start each element follows the one before it, and element 0 follows
    /// the player.
    /// </summary>
    private List<FollowController> m_animalControllers;

    /// <summary>
    /// Reset to zero at each game start, and raised once per unlock handled while platform animals
    /// are in use.
    /// </summary>
    private int m_numUnlockedThisRun = 0;

    protected override void Init()
    {        
    }

    protected override void Awake()
    {
        base.Awake();
        
        GameEvents.StartGame += HandleStartGame;
        GameEvents.ArrivedAtPlatform += HandleArrivedAtPlatform;
        GameEvents.Continue += HandleContinue;

        GameEvents.AnimalUnlocked += HandleUnlockedAnimal;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Every handler added in Awake is removed here, so the events do not keep calling into a
        // destroyed controller.
        GameEvents.StartGame -= HandleStartGame;
        GameEvents.ArrivedAtPlatform -= HandleArrivedAtPlatform;
        GameEvents.Continue -= HandleContinue;
        
        GameEvents.AnimalUnlocked -= HandleUnlockedAnimal;
    }

    private void HandleArrivedAtPlatform()
    {
        for (int i = 0; i < m_animalControllers.Count; i++)
        {
            m_animalControllers[i].StoreState();
        }
    }

    private void HandleContinue()
    {
        for (int i = 0; i < m_animalControllers.Count; i++)
        {
            m_animalControllers[i].Revert();
        }
    }

    public void CreateCaged(FollowController followController)
    {
        followController.transform.SetParent(m_animalContainer);
    }

    private void HandleStartGame()
    {
        PlankGameSettings gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();
        PlankGameSettings.GameplaySettings gameplaySettings = gameSettings.gameplaySettings;

        m_numUnlockedThisRun = 0;

        m_animalControllers = new List<FollowController>();

        if(gameplaySettings.usePlatformAnimals)
        {
            PlankGameSettings.GameplaySettings.PlatformAnimalSettings animalSettings = gameplaySettings.platformAnimalSettings;
            for (int i = 0; i < animalSettings.locations.Length; i++)
            {
                string animalID = animalSettings.locations[i].animalID;

                // Only animals already saved as unlocked are placed, and flying animals are
                // skipped, so the chain can be shorter than the location list.
                if (SaveDataManager.GetBool("caged_animal_unlock", animalID))
                {
                    PlayerModelAccessor accessor = InventoryItemThemeManager.Instance.GetItemInformation(animalID) as PlayerModelAccessor;                    

                    if(!accessor.isFlyer)
                    {
                        FollowController followController = Instantiate(m_animalControllerPrefab, m_animalContainer);

                        // Example: with unlocked walkers A, B and C, A follows the player, B
                        // follows A and C follows B, all at the same spacing.
                        if(m_animalControllers.Count == 0)
                        {
                            followController.Config(m_player, accessor, animalSettings.spacing, false);	
                        }
                        else
                        {
                            followController.Config(m_animalControllers[m_animalControllers.Count - 1], accessor, animalSettings.spacing, false);
                        }
                        m_animalControllers.Add(followController);
                    }
                    
                }
            }
        }
    }

    public void HandleUnlockedAnimal(FollowController followController)
    {
        PlankGameSettings gameSettings = PlankGameSettingsManager.Instance.GetGameSettings();
        PlankGameSettings.GameplaySettings gameplaySettings = gameSettings.gameplaySettings;

        if (gameplaySettings.usePlatformAnimals)
        {
            if(m_animalControllers != null && m_animalControllers.Count > 0)
            {
                // The old front is retargeted at the new animal before the insert. Example: with
                // [A, B] where A follows the player, unlocking N makes A follow N and the list
                // becomes [N, A, B].
                m_animalControllers[0].SetTarget(followController);
            }

            m_animalControllers.Insert(0, followController);

            m_numUnlockedThisRun++;
        }
    }

    public void FakeWasFirst(FollowController followController)
    {
        // Only changes the previous target of the current front; the list order and count stay as
        // they are.
        if (m_animalControllers != null && m_animalControllers.Count > 0)
        {
            m_animalControllers[0].SetPreviousTarget(followController);
        }
    }

    public int GetNumAnimalsUnlockedThisRun()
    {
        return m_numUnlockedThisRun;
    }

    public int NumberOfAnimalsInTrail()
    {
        // Reads the list built at game start; AnimalInTrail uses the same order, with index 0 at
        // the front.
        return m_animalControllers.Count;
    }

    public GameObject AnimalInTrail(int index)
    {
        return m_animalControllers[index].gameObject;
    }
}
