/*
 * Shows how many platform animals have been freed out of how many are placed, as text such as 2/5.
 * It refreshes on Start and whenever game settings update, and it hides its container when
 * platform animals are turned off.
 */
using Core.Utils;
using Evrario.Utils;
using PlankServerObjects;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class CagedAnimalCounter : BaseBehaviour
{
    [SerializeField] private Text m_text;
    [SerializeField] private GameObject m_container;

    protected override void Awake()
    {
        base.Awake();
        EvrarioEvents.GameSettingsUpdated += HandleGameSettingsUpdated;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EvrarioEvents.GameSettingsUpdated -= HandleGameSettingsUpdated;
    }

    private void HandleGameSettingsUpdated()
    {
        Configure();
    }

    protected override void Start()
    {
        base.Start();
        Configure();
    }

    private void Configure()
    {
        PlankGameSettings settings = PlankGameSettingsManager.Instance.GetGameSettings();
        PlankGameSettings.GameplaySettings gameplaySettings = settings.gameplaySettings;

        int totalNum = 0;
        int currentNum = 0;

        m_container.SetActive(gameplaySettings.usePlatformAnimals);

        // When platform animals are off, both counts stay zero, so the hidden text reads 0/0.
        if (gameplaySettings.usePlatformAnimals)
        {
            PlankGameSettings.GameplaySettings.PlatformAnimalSettings platformAnimalSettings
                = gameplaySettings.platformAnimalSettings;
            for (int i = 0; i < platformAnimalSettings.locations.Length; ++i)
            {
                // Each location adds one to the total, so an animal listed at two locations counts
                // twice. An animal counts as freed once Cage has saved its caged_animal_unlock
                // flag.
                string animalID = platformAnimalSettings.locations[i].animalID;

                if (SaveDataManager.GetBool("caged_animal_unlock", animalID))
                {
                    currentNum++;
                }

                totalNum++;
            }
        }

        m_text.text = currentNum + "/" + totalNum;
    }
}
