/*
 * Checks that a boot opens the start screen with a created player, and that the caged-animal
 * counter is read from the save at start.
 */
using Core.Utils;
using UI;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootShowsTheStartScreenWithSettingsAndACreatedPlayer()
    {
        Harness.Boot();

        Assert.IsType<StartScreen>(ScreenManager.Instance.GetCurrentScreen());
        string playerID = PlayerHandler.Instance.GetPlayerID();
        Assert.False(string.IsNullOrEmpty(playerID));
        Assert.True(Harness.Logged("created player " + playerID));
    }

    [Fact]
    public void CagedAnimalCounterCountsRescuedAnimalsFromTheSave()
    {
        Harness.Boot();
        Assert.Equal("0/2", Harness.Text("CagedAnimalCount"));

        // Written before the restart so that the fresh boot reads it.
        SaveDataManager.SetBool("caged_animal_unlock", "animal_cat", true);
        Harness.Restart();

        Assert.Equal("1/2", Harness.Text("CagedAnimalCount"));
    }
}
