using Core;
using Core.Utils;
using Evrario;
using Evrario.Market;
using EvrarioObjects;

/// <summary>
/// This game's start-up: its own player handler and settings manager, and the start screen as the
/// last step.
/// </summary>
public class PlankBootstrap : Bootstrap
{
    /// <summary>
    /// Cross-promotion has no interstitials or banners of its own in this game.
    /// </summary>
    protected override void InitCrossPromotionInterstitialsAndBanners()
    {
    }

    /// <summary>
    /// Interstitials may show from the start; only a no-ads purchase stops them.
    /// </summary>
    protected override void InitAdsCanShowInterstitial()
    {
    }

    protected override void InitPlayerHandler()
    {
        MonoSingleton<PlayerHandler>.GetTypedInstance<PlankPlayerHandler>();
    }

    protected override void InitGameSettings()
    {
        MonoSingleton<GameSettingsManager>.GetTypedInstance<PlankGameSettingsManager>();
    }

    protected override void AmmendInitList()
    {
        m_initList.Add(GiveStartingCharacter);
        m_initList.Add(ShowStartScreen);
    }

    /// <summary>
    /// The character that the A/B group starts the player in is the player's own.
    /// </summary>
    private void GiveStartingCharacter()
    {
        InventoryItem item = InventoryItemManager.Instance.GetInventoryItemsByCategory(new[] { PlayerPawn.INVENTORY_CATEGORY })
            .Find(i => i.clientID == ABGameSettings.Instance.GetDefaultPlayerModelID());
        if (!InventoryItemThemeManager.Instance.IsUnlocked(item))
        {
            MutationHistoryManager.Instance.DoInventoryTransaction(item.code, 1);
        }
    }

    private void ShowStartScreen()
    {
        PlankScreenManager.ReplaceScreen(ScreenID.START_SCREEN);
    }
}
