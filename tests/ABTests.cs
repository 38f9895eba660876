/*
 * Checks how a new player is put into an A/B group and what the group decides. The group comes
 * from a random roll at first boot, and that roll is fixed by the seed given to Harness.Boot. The
 * tests then check the character that group wears by default, and that the group and the player ID
 * both survive a restart in their own save bucket.
 */
using System.Collections.Generic;
using System.Text.Json;
using Core.Utils;
using UnityEngine;
using Xunit;

public class ABTests
{
    /// <summary>
    /// Group D starts in the Kid, which is not one of the characters unlocked by default: the
    /// player owns it, so it can be worn again after another.
    /// </summary>
    [Fact]
    public void ANewPlayerGetsAGroupItsDefaultCharacterAndKeepsThemAfterARestart()
    {
        Harness.Boot(seed: 12);
        string group = ABGameSettings.Instance.GetCurrentGroupID();
        string playerID = PlayerHandler.Instance.GetPlayerID();
        Assert.True(Harness.Logged("created player " + playerID + " FTUE_ABTEST_ID=" + group));
        string character = "Model_" + ABGameSettings.Instance.GetDefaultPlayerModelID() + "(Clone)";
        Assert.Equal("Model_player_model_kid(Clone)", character);
        Assert.Equal(character, Harness.WornModel().name);
        PlankInventoryItemCell[] cells = Harness.OpenShop();
        // Cell 1 is worn first, so the press on cell 3 tests wearing the default character again;
        // a Step follows each press before its result is read.
        cells[1].OnPressed();
        Engine.Step();
        cells[3].OnPressed();
        Engine.Step();
        Assert.True(cells[3].transform.Find("Unlocked").gameObject.activeSelf);
        Assert.Equal(character, Harness.WornModel().name);

        // A roll would give group A now.
        UnityEngine.Random.InitState(146);
        Harness.Restart();

        Assert.Equal(group, ABGameSettings.Instance.GetCurrentGroupID());
        Assert.Equal(playerID, PlayerHandler.Instance.GetPlayerID());
        // No player is created after the restart, so the saved ID is reused instead of a new one
        // being made.
        Assert.False(Harness.Logged("created player"));
        Assert.Equal(character, Harness.WornModel().name);
    }

    [Fact]
    public void TheLowestRollFallsInTheFirstGroupAndTheHighestInTheLast()
    {
        Harness.Boot(seed: 146);
        Assert.Equal("A", ABGameSettings.Instance.GetCurrentGroupID());

        Harness.Boot(seed: 12);
        Assert.Equal("D", ABGameSettings.Instance.GetCurrentGroupID());
    }

    [Fact]
    public void TheGroupIsSavedInItsOwnBucket()
    {
        Harness.Boot();
        string group = ABGameSettings.Instance.GetCurrentGroupID();

        // Each bucket is a JSON object of string values, kept under its own PlayerPrefs key.
        Dictionary<string, string> bucket = JsonSerializer.Deserialize<Dictionary<string, string>>(PlayerPrefs.GetString("BUCKET_AB_GAME_SETTINGS"));
        Dictionary<string, string> defaultBucket = JsonSerializer.Deserialize<Dictionary<string, string>>(PlayerPrefs.GetString("BUCKET_DEFAULT"));
        Assert.Equal(group, bucket[BucketABSettings.AB_GROUP_KEY]);
        Assert.False(defaultBucket.ContainsKey(BucketABSettings.AB_GROUP_KEY));
    }
}
