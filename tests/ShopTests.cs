using System.Linq;
using Core.Utils;
using Evrario.Market;
using UI.Popups;
using UnityEngine;
using Xunit;

public class ShopTests
{
    private static PlankInventoryItemCell[] OpenShop()
    {
        Harness.Find<StartScreen>().OnCustomisePressed();
        Engine.Wait(1f);
        return Engine.SceneComponents(true).OfType<PlankInventoryItemCell>().ToArray();
    }

    private static string Worn()
    {
        Transform models = Engine.Find("ModelContainer").transform;
        return models.GetChild(models.childCount - 1).name;
    }

    private static bool Shows(PlankInventoryItemCell cell, string image)
    {
        return cell.transform.Find(image).gameObject.activeSelf;
    }

    [Fact]
    public void APressedCharacterIsShownAndEquippedOnlyWhenUnlocked()
    {
        Harness.Boot();
        PlankInventoryItemCell[] cells = OpenShop();

        cells[1].OnPressed();
        Engine.Step();
        Assert.Equal("Model_player_model_panda(Clone)", Worn());
        cells[3].OnPressed();
        Engine.Step();
        Assert.Equal("Model_player_model_kid(Clone)", Worn());
        Assert.Equal(Color.black, Engine.Find("ModelContainer").GetComponentInChildren<Renderer>().materials[1].GetColor("_ColorBot"));
        cells[4].OnPressed();
        Assert.NotNull(Harness.Find<PopupRetentionItemLocked>());
        Harness.Find<UI.MonoCategoryCustomiseScreen>().OnClosePressed();
        Engine.Wait(1f);
        Assert.NotNull(Harness.Find<StartScreen>());

        Harness.Restart();
        Assert.Equal("Model_player_model_panda(Clone)", Worn());
    }

    [Fact]
    public void CellsShowDefaultAndOwnedItemsUnlockedAndTheRetentionGiftAsFree()
    {
        Harness.Boot();
        MutationHistoryManager.Instance.DoInventoryTransaction("PLAYER_MODEL_KID", 1);
        PlankInventoryItemCell[] cells = OpenShop();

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
        Harness.Boot(settings => settings["inventorySettings"]["retentionUnlocks"][0]["timeToWait"] = -1);
        EvrarioObjects.InventoryItem gift = InventoryItemManager.Instance.GetInventoryItemsByCategory(new[] { "playermodel" })[4];
        Assert.Equal(1, InventoryItemManager.Instance.GetPlayerInventoryQuantityOfInventoryItem(gift));
        Assert.True(Harness.Logged("Notifications: inventory player_model_gift"));

        Harness.Restart();

        Assert.Equal(1, InventoryItemManager.Instance.GetPlayerInventoryQuantityOfInventoryItem(gift));
        Assert.False(Harness.Logged("Notifications: inventory"));
    }
}
