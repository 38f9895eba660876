/*
 * Opens the character shop and checks its cells in catalogue order, where index 1 is Panda, 3 is
 * Kid and 4 is the retention gift. The tests cover what pressing a cell wears and saves, which
 * images each cell shows, the collection hint after a reward, and the retention gift granted once
 * its wait has passed.
 */
using Core.Utils;
using Core.XP;
using Evrario.Market;
using UI.Popups;
using UnityEngine;
using Xunit;

public class ShopTests
{
    private static bool Shows(PlankInventoryItemCell cell, string image)
    {
        // Finds the named child under the cell and reports whether it is active. A missing child
        // throws rather than giving false.
        return cell.transform.Find(image).gameObject.activeSelf;
    }

    [Fact]
    public void APressedCharacterIsShownAndEquippedOnlyWhenUnlocked()
    {
        Harness.Boot();
        PlankInventoryItemCell[] cells = Harness.OpenShop();

        cells[1].OnPressed();
        Engine.Step();
        Assert.Equal("Model_player_model_panda(Clone)", Harness.WornModel().name);
        // Kid is still locked here: it is worn as a preview with a black _ColorBot on its second
        // material, but not equipped. That is why Panda comes back after the restart.
        cells[3].OnPressed();
        Engine.Step();
        Assert.Equal("Model_player_model_kid(Clone)", Harness.WornModel().name);
        Assert.Equal(Color.black, Harness.WornModel().GetComponent<Renderer>().materials[1].GetColor("_ColorBot"));
        // The locked gift cell opens the retention-locked popup instead of changing the model.
        cells[4].OnPressed();
        Assert.NotNull(Harness.Find<PopupRetentionItemLocked>());
        Harness.Find<UI.MonoCategoryCustomiseScreen>().OnClosePressed();
        Engine.Wait(1f);
        Assert.NotNull(Harness.Find<StartScreen>());

        Harness.Restart();
        Assert.Equal("Model_player_model_panda(Clone)", Harness.WornModel().name);
    }

    [Fact]
    public void TheCollectionHintShowsAfterARewardUntilTheShopIsOpened()
    {
        Harness.Boot();
        XPManager.Instance.GiveXP(20);
        Engine.Step();
        Harness.Find<UI.XPRewardScreen>().OnClosePressed();
        Engine.Wait(1f);
        Assert.NotNull(Engine.Find("CollectionTutorial"));

        Harness.OpenShop();
        Harness.Find<UI.MonoCategoryCustomiseScreen>().OnClosePressed();
        Engine.Wait(1f);
        Assert.Null(Engine.Find("CollectionTutorial"));
        Harness.Restart();
        Assert.Null(Engine.Find("CollectionTutorial"));
    }

    [Fact]
    public void CellsShowDefaultAndOwnedItemsUnlockedAndTheRetentionGiftAsFree()
    {
        Harness.Boot();
        MutationHistoryManager.Instance.DoInventoryTransaction("PLAYER_MODEL_KID", 1);
        PlankInventoryItemCell[] cells = Harness.OpenShop();

        Assert.True(Shows(cells[0], "Unlocked"));
        Assert.True(Shows(cells[3], "Unlocked"));
        Assert.False(Shows(cells[3], "Locked"));
        Assert.False(Shows(cells[4], "Locked"));
        Assert.True(Shows(cells[4], "Silhouette"));
        Assert.True(Shows(cells[4], "FreeGift"));
    }

    [Fact]
    public void TheRetentionGiftIsGivenOnceItsWaitHasPassed()
    {
        // A timeToWait of -1 on the first retention unlock makes its wait already passed at boot.
        // The gift at catalogue index 4 is given once with a notification, and the restart neither
        // adds a second copy nor notifies again.
        Harness.Boot(settings => settings["inventorySettings"]["retentionUnlocks"][0]["timeToWait"] = -1);
        EvrarioObjects.InventoryItem gift = InventoryItemManager.Instance.GetInventoryItemsByCategory(new[] { "playermodel" })[4];
        Assert.Equal(1, InventoryItemManager.Instance.GetPlayerInventoryQuantityOfInventoryItem(gift));
        Assert.True(Harness.Logged("Notifications: inventory player_model_gift"));

        Harness.Restart();

        Assert.Equal(1, InventoryItemManager.Instance.GetPlayerInventoryQuantityOfInventoryItem(gift));
        Assert.False(Harness.Logged("Notifications: inventory"));
    }
}
