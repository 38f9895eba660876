/*
 * Checks the prize loop: gifts collected on platforms becoming a bonus prize at home, the timed
 * free prize, the XP video, and prize buttons vanishing once everything is owned. Settings are
 * edited before boot through the Harness callback. Save keys are written directly and then Restart
 * reloads them, so each state is read the way the game reads it at start. Rewards are judged by
 * the box shown, the item name text, the worn model and the rewarded-video lines in the service
 * log.
 */
using System.Text.Json.Nodes;
using Core.Utils;
using Core.XP;
using Evrario.Market;
using UI;
using UnityEngine;
using Xunit;

public class PrizeTests
{
    /// <summary>
    /// The spawn chance is set above 1 and the minimum play time below 0 so that neither holds a
    /// prize back. Platform animals are turned off, which leaves the tutorial, a waiting bonus and
    /// the time since the last prize to decide.
    /// </summary>
    private static void PrizeOnEveryPlatform(JsonNode settings)
    {
        settings["gameplaySettings"]["usePlatformAnimals"] = false;
        settings["gameplaySettings"]["platformPrizeSettings"]["spawnChance"] = 1.1;
        settings["gameplaySettings"]["platformPrizeSettings"]["minTimePlaying"] = -1;
    }

    private static string Equipped()
    {
        // Gives the client ID of the item equipped in the player-model category. It is matched
        // against the worn model's name and the reward's localised name.
        return InventoryItemThemeManager.Instance.GetCurrentlyEquippeditemFromCatagory(PlayerPawn.INVENTORY_CATEGORY).clientID;
    }

    /// <summary>
    /// A run that collects the gift on the third platform, the first made after the tutorial, and
    /// goes home, where the bonus gift shows.
    /// </summary>
    private static void CollectAGift()
    {
        Harness.Boot(PrizeOnEveryPlatform);
        Harness.StartGame();
        // Each plank ends 0.6 past a platform's centre, and the two-second wait lets the player
        // cross before the next plank. After three crossings, bonus_prize_available must already
        // be saved.
        for (int i = 0; i < 3; i++)
        {
            Harness.LayPlank(0.6f);
            Engine.Wait(2f);
        }
        Assert.True(SaveDataManager.GetBool("bonus_prize_available"));
        // This plank ends 2 past the next centre, and after the four-second wait the result screen
        // is expected. Its Home button then leads to the start screen, where the gift shows.
        Harness.LayPlank(2f);
        Engine.Wait(4f);
        Harness.Find<ResultScreen>().OnHomePressed();
        Engine.Step();
        Assert.NotNull(Engine.Find("BonusGift"));
    }

    [Fact]
    public void AGiftCollectedInARunOpensAPinkRewardThatIsWorn()
    {
        CollectAGift();
        Harness.Find<BonusPrize>().OnActivePressed();
        Assert.True(Harness.Logged("rewarded video reward_bonus_prize Finished"));
        Assert.NotNull(Engine.Find("PinkBox"));
        string prize = Harness.Text("ItemName");
        Harness.Find<XPRewardScreen>().OnClosePressed();
        Engine.Step();

        Assert.Null(Engine.Find("BonusGift"));
        // The worn model's name is "Model_" plus the equipped client ID plus "(Clone)". A match
        // shows the prize was both equipped and put on the pawn.
        Assert.Equal("Model_" + Equipped() + "(Clone)", Harness.WornModel().name);
        Assert.Equal(prize, Core.Localisation.TextManager.Get(InventoryItemThemeManager.Instance.GetItemInformation(Equipped()).localisationKey));
    }

    [Fact]
    public void AFreePrizeIsGivenWhenItsTimerRunsOutAndTheTimerRestarts()
    {
        Harness.Boot();
        Assert.Equal("FreePrizeInactive", Harness.Anim("FreePrize"));
        // Backdating the countdown start by 700000 ms, about 11.7 minutes, and restarting makes
        // the timer read as run out at start.
        SaveDataManager.SetLong("countdown_started_timestamp", Date.GetEpochTimeMills() - 700000);
        Harness.Restart();
        Assert.Equal("FreePrizeActive", Harness.Anim("FreePrize"));

        Harness.Find<FreePrizeButton>().OnActivePressed();
        Assert.NotNull(Engine.Find("YellowBox"));
        Harness.Find<XPRewardScreen>().OnClosePressed();
        Engine.Step();

        Assert.Equal("FreePrizeInactive", Harness.Anim("FreePrize"));
        // The restarted countdown is recognised by its start timestamp lying within 5000 ms of
        // now.
        Assert.True(Date.GetEpochTimeMills() - SaveDataManager.GetLong("countdown_started_timestamp") < 5000);
    }

    [Fact]
    public void AReadyFreePrizeThatNeedsNoVideoStaysActiveWhileVideosAreUnavailable()
    {
        Harness.Boot();
        SaveDataManager.SetLong("countdown_started_timestamp", Date.GetEpochTimeMills() - 700000);
        Harness.Restart();
        // After AnswerPaid, the No Ads press completes the purchase. Going offline and stepping a
        // frame then checks that the ready prize stays active without any video.
        ProductManager.Instance.AnswerPaid();
        Harness.Find<NoAdsButton>().OnNoAdsPressed();
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.Step();
        Assert.Equal("FreePrizeActive", Harness.Anim("FreePrize"));

        Harness.Find<FreePrizeButton>().OnActivePressed();
        Assert.NotNull(Engine.Find("YellowBox"));
        Assert.False(Harness.Logged("rewarded video reward_free_prize"));
    }

    [Fact]
    public void APrizeSpawnsOnlyAfterTheTutorialWithNoneWaitingAndNotTooSoon()
    {
        Harness.Boot(PrizeOnEveryPlatform);
        Harness.StartGame();
        Assert.Null(Harness.NextPlatform().GetComponentInChildren<Prize>());

        // Before this, the first platform had no prize. An end_of_ftue_time of 1 marks the
        // tutorial as finished long ago, which lets one spawn.
        SaveDataManager.SetLong("end_of_ftue_time", 1);
        Harness.Restart();
        Harness.StartGame();
        Assert.NotNull(Harness.NextPlatform().GetComponentInChildren<Prize>());

        // A bonus already waiting blocks a new prize, and so does a last-prize time of now. Each
        // case is saved and read back through Restart.
        SaveDataManager.SetBool("bonus_prize_available", true);
        Harness.Restart();
        Harness.StartGame();
        Assert.Null(Harness.NextPlatform().GetComponentInChildren<Prize>());

        SaveDataManager.SetBool("bonus_prize_available", false);
        SaveDataManager.SetLong("time_since_last_prize", Date.GetEpochTimeMills());
        Harness.Restart();
        Harness.StartGame();
        Assert.Null(Harness.NextPlatform().GetComponentInChildren<Prize>());
    }

    [Fact]
    public void TheBonusPrizeNeedsAVideoUnlessNoAdsWasBought()
    {
        CollectAGift();
        // Offline, a bonus prize that still needs a video shows the no-connection popup and no
        // reward screen.
        Application.internetReachability = NetworkReachability.NotReachable;
        Harness.Find<BonusPrize>().OnActivePressed();
        Assert.NotNull(Harness.Find<PopupNoConnection>());
        Assert.Null(Harness.Find<XPRewardScreen>());

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        ProductManager.Instance.AnswerPaid();
        Harness.Find<NoAdsButton>().OnNoAdsPressed();
        // With no ad needed, the gift stays up while videos are unavailable.
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.Step();
        Assert.NotNull(Engine.Find("BonusGift"));
        Harness.Find<BonusPrize>().OnActivePressed();

        Assert.NotNull(Harness.Find<XPRewardScreen>());
        Assert.False(Harness.Logged("rewarded video reward_bonus_prize"));
    }

    [Fact]
    public void TheXPVideoGivesTheXPLeftToTheNextLevelAndALockedCharacter()
    {
        Harness.Boot();
        // Owning the gift model leaves Kid as the only locked character, so the video's reward
        // must be named "Kid". With 19 XP the player stays at level 0 with no reward screen; the
        // video then lands exactly on level 1 with 0 XP and 50 needed for the next.
        MutationHistoryManager.Instance.DoInventoryTransaction("PLAYER_MODEL_GIFT", 1);
        XPManager.Instance.GiveXP(19);
        Engine.Step();
        Assert.Equal(0, XPManager.Instance.GetLevel());
        Assert.Null(Harness.Find<XPRewardScreen>());

        Harness.Find<XPVideoButton>().OnPressed();
        Engine.Step();

        Assert.Equal(1, XPManager.Instance.GetLevel());
        Assert.Equal(0, XPManager.Instance.GetXP());
        Assert.Equal(50, XPManager.Instance.GetNextLevelXPForLevel());
        Assert.Equal("Kid", Harness.Text("ItemName"));
    }

    [Fact]
    public void OwningEveryItemTakesThePrizeButtonsAway()
    {
        Harness.Boot();
        // Worker, Panda and Duck are unlocked by default, as the shop shows them.
        foreach (string code in new[] { "PLAYER_MODEL_KID", "PLAYER_MODEL_GIFT" })
        {
            MutationHistoryManager.Instance.DoInventoryTransaction(code, 1);
        }
        Harness.Restart();

        Assert.True(XPManager.Instance.HasUnlockedAllItems());
        Assert.Null(Harness.Find<BonusPrize>());
        Assert.Null(Harness.Find<FreePrizeButton>());
    }
}
