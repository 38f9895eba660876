/*
 * Plays runs through the harness by laying planks at given offsets and waiting for landings or
 * falls. The tests then check the platform count, score, grades, tutorial steps, XP and the result
 * screen's continue. Most tests turn platform animals off so no cage or rescue changes the run.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Core.Utils;
using Core.XP;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    private static void NoAnimals(JsonNode settings)
    {
        settings["gameplaySettings"]["usePlatformAnimals"] = false;
    }

    [Fact]
    public void ARunLandsThenMissesAndTheScoreBecomesXP()
    {
        Harness.Boot(NoAnimals);
        Harness.StartGame();
        Assert.True(FTUE.Instance.GetActive(1));

        Harness.LayPlank(0f);
        Assert.True(FTUE.Instance.GetActive(2));
        Engine.Wait(2f);
        Assert.Equal(1, Gameplay.Instance.GetNumPlatforms());
        Assert.Equal(5, Gameplay.Instance.GetScore());
        Assert.False(FTUE.Instance.GetActive(2));
        // The first landing ends the tutorial and stamps its end time in the save, which is why
        // step 1 stays off in the next game.
        Assert.True(SaveDataManager.GetLong("end_of_ftue_time", -1) > 0);

        Vector3 from = Harness.Find<PlayerPawn>().transform.position;
        Vector3 to = Harness.NextPlatform().transform.position;
        Harness.LayPlank(-1.5f);
        Transform model = Harness.WornModel();
        // Steps until the worn model drops below y = -1, with a cap of 150 steps so a model that
        // never falls cannot hang the test.
        for (int i = 0; i < 150 && model.position.y > -1f; i++)
        {
            Engine.Step();
        }
        // The drop point, projected on the line from the player to the next platform, must lie at
        // least 0.75 from both ends, so the model fell into the gap rather than off an edge.
        Assert.InRange(Vector3.Dot(model.position - from, (to - from).normalized), 0.75f, Vector3.Distance(from, to) - 0.75f);
        Engine.Wait(3f);
        Assert.True(Harness.Find<PlayerPawn>().IsFalling());
        Assert.NotNull(Harness.Find<ResultScreen>());
        // The run's score of 5 becomes 5 XP.
        Assert.Equal(5, XPManager.Instance.GetXP());

        Harness.Find<ResultScreen>().OnHomePressed();
        Engine.Step();
        Harness.StartGame();
        Assert.False(FTUE.Instance.GetActive(1));
        Assert.Equal(0, Gameplay.Instance.GetNumPlatforms());
    }

    [Fact]
    public void TheGradeComesFromTheNarrowestMarkerWiderThanTheDistance()
    {
        Harness.Boot();
        Platform platform = Harness.Find<Platform>();

        // Each distance falls in a different marker band, from the narrowest to the widest.
        Assert.Equal(ScoreMarker.Grade.PERFECT, platform.GetGrade(0.05f));
        Assert.Equal(ScoreMarker.Grade.GREAT, platform.GetGrade(0.2f));
        Assert.Equal(ScoreMarker.Grade.GOOD, platform.GetGrade(0.4f));
        Assert.Equal(ScoreMarker.Grade.OKAY, platform.GetGrade(0.7f));
    }

    [Fact]
    public void APlankHitsWithinHalfThePlatformAtBothEnds()
    {
        Harness.Boot(NoAnimals);
        Harness.StartGame();

        Harness.LayPlank(-0.7f);
        Engine.Wait(2f);
        Harness.LayPlank(0.7f);
        Engine.Wait(2f);
        Assert.Equal(2, Gameplay.Instance.GetNumPlatforms());

        // An offset of 0.85 misses on either side; the continue between the two tries lets the
        // second miss end the run while the count stays at 2.
        Harness.LayPlank(0.85f);
        Engine.Wait(3f);
        Assert.NotNull(Harness.Find<ResultScreen>());
        Harness.Find<ResultScreen>().OnContinuePressed();
        Engine.Wait(1f);
        Harness.LayPlank(-0.85f);
        Engine.Wait(3f);
        Assert.True(Harness.Find<PlayerPawn>().IsFalling());
        Assert.Equal(2, Gameplay.Instance.GetNumPlatforms());
    }

    [Fact]
    public void ConsecutivePerfectsMultiplyThePoints()
    {
        Harness.Boot(NoAnimals);
        List<int> perfects = new List<int>();
        GameEvents.EventIntDelegate record = count => perfects.Add(count);
        GameEvents.Perfect += record;
        Harness.StartGame();

        for (int i = 0; i < 3; i++)
        {
            Harness.LayPlank(0f);
            Engine.Wait(2f);
        }
        // GameEvents.Perfect is a static event, so the handler is removed before it could record
        // perfects from later tests.
        GameEvents.Perfect -= record;

        Assert.Equal(new[] { 1, 2, 3 }, perfects);
        // The nth perfect in a row scores 5 × n, here 5, 10 and 15.
        Assert.Equal(5 + 10 + 15, Gameplay.Instance.GetScore());
    }

    [Fact]
    public void AGameContinuesOnlyOnce()
    {
        Harness.Boot(NoAnimals);
        Harness.StartGame();
        Harness.LayPlank(2f);
        Engine.Wait(3f);
        Assert.True(Engine.Find("ContinueButton") != null);

        Harness.Find<ResultScreen>().OnContinuePressed();
        Engine.Wait(1f);
        Assert.False(Harness.Find<PlayerPawn>().IsFalling());
        Assert.Null(Harness.Find<ResultScreen>());
        Harness.LayPlank(2f);
        Engine.Wait(3f);

        Assert.NotNull(Harness.Find<ResultScreen>());
        Assert.Null(Engine.Find("ContinueButton"));
    }
}
