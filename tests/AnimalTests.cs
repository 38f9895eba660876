/*
 * Checks the caged-animal flow. A cage appears as the player nears an animal's platform, and a
 * plank landing on it rescues the animal and saves that in the save data. Rescued animals then
 * follow in a trail behind the player, which is kept across new games and after a continue.
 */
using System.Text.Json.Nodes;
using Core.Utils;
using UnityEngine;
using Xunit;

public class AnimalTests
{
    private static void AnimalsOnPlatformsOneAndThree(JsonNode settings)
    {
        // Replaces the whole location list, so only these two animals appear: the dog on platform
        // 1 and the cat on platform 3.
        settings["gameplaySettings"]["platformAnimalSettings"]["locations"] = JsonNode.Parse(
            "[{\"platformNumber\": 1, \"animalID\": \"animal_dog\"}, {\"platformNumber\": 3, \"animalID\": \"animal_cat\"}]");
    }

    private static string AnimalInTrail(int index)
    {
        // Reads the clientID of the follower at that trail index; the tests expect it to equal the
        // animal's ID.
        return TrailController.Instance.AnimalInTrail(index).GetComponent<FollowController>().GetAccessor().clientID;
    }

    [Fact]
    public void AnAnimalCagedOnAPlatformIsRescuedWhenAPlankHitsIt()
    {
        Harness.Boot();
        Harness.StartGame();
        Assert.Equal("2", Harness.Text("PlatformsToAnimal"));
        // The first landing counts the countdown down and the second brings the cage, so the third
        // plank is the one that hits it.
        Harness.LayPlank(0f);
        Engine.Wait(2f);
        Assert.Equal("1", Harness.Text("PlatformsToAnimal"));
        Assert.Null(Harness.Find<Cage>());
        Harness.LayPlank(0f);
        Engine.Wait(2f);
        Assert.NotNull(Harness.Find<Cage>());

        Harness.LayPlank(0f);
        Engine.Step();
        Assert.Equal("Dog", Harness.Text("Rescued"));
        Assert.True(SaveDataManager.GetBool("caged_animal_unlock", "animal_dog"));
        Engine.Wait(3f);
        Assert.Equal(3, Gameplay.Instance.GetNumPlatforms());
        Assert.Equal(1, TrailController.Instance.NumberOfAnimalsInTrail());

        // An offset of 2 misses, which ends the run so the home screen's counter can be read.
        Harness.LayPlank(2f);
        Engine.Wait(3f);
        Harness.Find<ResultScreen>().OnHomePressed();
        Engine.Step();
        Assert.Equal("1/2", Harness.Text("CagedAnimalCount"));
        Harness.StartGame();
        // The rescued dog is in the trail from the start of a new run.
        Assert.Equal("animal_dog", AnimalInTrail(0));
    }

    [Fact]
    public void TheNewestAnimalFollowsThePlayerAndTheOthersFollowIt()
    {
        Harness.Boot(AnimalsOnPlatformsOneAndThree);
        Harness.StartGame();
        for (int i = 0; i < 2; i++)
        {
            Harness.LayPlank(0f);
            Engine.Wait(3f);
        }
        Transform first = TrailController.Instance.AnimalInTrail(0).transform;
        Vector3 beside = first.position;
        Harness.LayPlank(0f);
        Engine.Step();
        // One step after the next plank, the dog has moved less than half a unit, so it follows
        // rather than jumping to its new place.
        Assert.True(Vector3.Distance(beside, first.position) < 0.5f);
        Engine.Wait(3f);
        Harness.LayPlank(0f);
        Engine.Wait(3f);

        Assert.Equal("animal_cat", AnimalInTrail(0));
        Assert.Equal("animal_dog", AnimalInTrail(1));
        Vector3 player = Harness.Find<PlayerPawn>().transform.position;
        Vector3 cat = TrailController.Instance.AnimalInTrail(0).transform.position;
        Vector3 dog = TrailController.Instance.AnimalInTrail(1).transform.position;
        Assert.Equal(1f, Vector3.Distance(player, cat), 2);
        Assert.Equal(1f, Vector3.Distance(cat, dog), 2);
    }

    [Fact]
    public void AContinuePutsTheTrailBackWhereItWasOnTheLastPlatform()
    {
        Harness.Boot(AnimalsOnPlatformsOneAndThree);
        Harness.StartGame();
        Harness.LayPlank(0f);
        Engine.Wait(3f);
        Transform dog = TrailController.Instance.AnimalInTrail(0).transform;
        Vector3 landed = dog.position;

        Harness.LayPlank(2.5f);
        Engine.Wait(3f);
        // The miss moves the dog away from where it landed; the continue must restore that exact
        // position.
        Assert.NotEqual(landed, dog.position);
        Harness.Find<ResultScreen>().OnContinuePressed();
        Engine.Step();

        Assert.Equal(landed, dog.position);
    }
}
