/*
 * Builds quests in code from subquests, objectives, groups, conditions, delays and rewards, feeds
 * them events through QuestSystem, and checks completion, XP and the order of quest events. A
 * static constructor subscribes once to the quest events and writes them to a shared log. Boot
 * clears that log after booting, so each test sees only its own events. Constructing a part with a
 * quest or subquest attaches it there, which is why the results of those constructors are
 * discarded.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Events;
using Core.XP;
using Quests;
using UnityEngine;
using Xunit;

public class QuestTests
{
    /// <summary>
    /// The log lives for the whole test process. Its handlers stay subscribed, so correct contents
    /// depend on tests running one at a time.
    /// </summary>
    private static readonly List<string> s_log = new List<string>();

    static QuestTests()
    {
        QuestEvents.QuestSystemActivated += () => s_log.Add("activated");
        QuestEvents.QuestStarted += id => s_log.Add("started " + id);
        QuestEvents.QuestCompleted += id => s_log.Add("completed " + id);
    }

    private static void Boot()
    {
        Harness.Boot();
        s_log.Clear();
    }

    private static void Send(string questEvent, int value = 0)
    {
        QuestSystem.Instance.SendQuestObjectiveEvent(questEvent, new TargetValueMetadata(value));
    }

    private static bool Done(string id)
    {
        return QuestSystem.Instance.IsQuestCompleted(id);
    }

    private static SubQuest Part(string id)
    {
        // Wraps a new quest with this id in a single subquest. Add later reaches the quest again
        // through ParentQuest.
        return new SubQuest(new Quest(id));
    }

    private static void Add(SubQuest part)
    {
        QuestSystem.Instance.AddQuest(part.ParentQuest);
    }

    [Fact]
    public void TheSecondQuestStartsWhenTheFirstCompletesAndBothGiveTheirXP()
    {
        Boot();
        Quest first = new Quest("first");
        // The first quest completes on one TEST_OBJECTIVE event and gives 10 XP. The second starts
        // when the first finishes, waits 2 s, and then needs TIME_FINISHED and a TEST_OBJECTIVE
        // value above 5.
        new ObjectiveWaitEvent("wait", new SubQuest(first), ObjectiveEvents.TEST_OBJECTIVE);
        new Reward(first, 10);
        Quest second = new Quest("second");
        new TriggerQuestFinished(second, "first");
        SubQuest part = new SubQuest(second);
        new ActionDelay("delay", part, 2f);
        new ObjectiveWaitEvent("timer", part, ObjectiveEvents.TIME_FINISHED);
        new ObjectiveTargetValue("score", part, "", ObjectiveEvents.TEST_OBJECTIVE, "GREATER", 5, false);
        new Reward(second, 25);
        QuestSystem.Instance.AddQuest(first);
        QuestSystem.Instance.AddQuest(second);

        Send(ObjectiveEvents.TEST_OBJECTIVE, 9);
        Assert.True(Done("first"));
        Assert.Equal(10, XPManager.Instance.GetXP());
        // The second 9 meets the score objective. The test never sends TIME_FINISHED, so the
        // second quest completes only once its 2 s delay ends, between the two waits. XP then
        // reaches 10 + 25 = 35.
        Send(ObjectiveEvents.TEST_OBJECTIVE, 9);
        Engine.Wait(1.5f);
        Assert.False(Done("second"));
        Engine.Wait(0.5f);

        Assert.True(Done("second"));
        Assert.Equal(35, XPManager.Instance.GetXP());
        Assert.Equal(new[] { "activated", "started first", "completed first", "started second", "completed second" }, s_log);
    }

    [Fact]
    public void AnAccumulatingTargetAddsUpEventsWhileASingleOneJudgesEachAlone()
    {
        Boot();
        SubQuest total = Part("total");
        // The accumulating target adds events up: 4 + 7 = 11, which is greater than 10. The single
        // target judges each value alone, so 4 fails and 7 equals 7.
        new ObjectiveTargetValue("goal", total, "", ObjectiveEvents.TEST_OBJECTIVE, "GREATER", 10, true);
        SubQuest single = Part("single");
        new ObjectiveTargetValue("goal", single, "", ObjectiveEvents.TEST_OBJECTIVE, "EQUAL", 7, false);
        Add(total);
        Add(single);

        Send(ObjectiveEvents.TEST_OBJECTIVE, 4);
        Assert.DoesNotContain(s_log, line => line.StartsWith("completed"));
        Send(ObjectiveEvents.TEST_OBJECTIVE, 7);

        // One event meets both, and each completes once.
        Assert.Equal(new[] { "activated", "started total", "started single", "completed total", "completed single" }, s_log);
    }

    [Fact]
    public void AnAndGroupNeedsEveryObjectiveAndKeepsTheOnesMetUntilAReset()
    {
        Boot();
        SubQuest part = Part("and");
        QuestAnd group = new QuestAnd("all", part);
        group.AddObjective(new ObjectiveWaitEvent("test", part, ObjectiveEvents.TEST_OBJECTIVE));
        group.AddObjective(new ObjectiveWaitEvent("timer", part, ObjectiveEvents.TIME_FINISHED));
        Add(part);

        // Only the test objective is met here. After the reset the timer alone is not enough, so
        // the test event has to be sent again.
        Send(ObjectiveEvents.TEST_OBJECTIVE);
        Assert.False(Done("and"));
        // A reset forgets the objective already met.
        group.Reset();
        Send(ObjectiveEvents.TIME_FINISHED);
        Assert.False(Done("and"));
        Send(ObjectiveEvents.TEST_OBJECTIVE);
        Assert.True(Done("and"));
    }

    [Fact]
    public void AnOrGroupIsMetByTheFirstObjectiveThatAnEventMeets()
    {
        Boot();
        SubQuest part = Part("or");
        QuestOr group = new QuestOr("any", part);
        group.AddObjective(new ObjectiveWaitEvent("timer", part, ObjectiveEvents.TIME_FINISHED));
        group.AddObjective(new ObjectiveWaitEvent("test", part, ObjectiveEvents.TEST_OBJECTIVE));
        Add(part);

        Send(ObjectiveEvents.TEST_OBJECTIVE);
        Assert.True(Done("or"));
    }

    [Fact]
    public void AFalseConditionKeepsAQuestFromStarting()
    {
        Boot();
        SubQuest part = Part("blocked");
        new ConditionCheckValue("never", part, false);
        new ObjectiveWaitEvent("test", part, ObjectiveEvents.TEST_OBJECTIVE);
        Add(part);

        Send(ObjectiveEvents.TEST_OBJECTIVE);
        Assert.False(Done("blocked"));
        Assert.Equal(new[] { "activated" }, s_log);
    }

    private static void AddReloadedQuest()
    {
        SubQuest part = Part("reload");
        new ObjectiveWaitEvent("timer", part, ObjectiveEvents.TIME_FINISHED);
        // Both objectives are rebuilt identically after the restart, so the saved progress can be
        // matched to them.
        new ObjectiveTargetValue("total", part, "", ObjectiveEvents.TEST_OBJECTIVE, "GREATER", 10, true);
        Add(part);
    }

    [Fact]
    public void TheRunningFlagAndAnAccumulatedTotalSurviveAReload()
    {
        Boot();
        AddReloadedQuest();
        // Before the restart the timer is met and 4 is accumulated. Afterwards 7 brings the total
        // to 11, which completes the quest only if both were kept. A single "started reload" shows
        // the quest was not started again.
        Send(ObjectiveEvents.TIME_FINISHED);
        Send(ObjectiveEvents.TEST_OBJECTIVE, 4);

        Harness.Restart();
        AddReloadedQuest();
        Send(ObjectiveEvents.TEST_OBJECTIVE, 7);

        Assert.True(Done("reload"));
        Assert.Equal(1, s_log.Count(line => line == "started reload"));
    }

    [Fact]
    public void ComparatorCodesNameTheOperatorsAndTheLettersMeanTheSame()
    {
        // Each code compares 2, 3 and 4 with 3 and writes T or F for each. For example, GREATER
        // gives FFT. The code is prefixed on both sides so a failure names it.
        foreach ((string code, string results) in new[] { ("EQUAL", "FTF"), ("GREATER", "FFT"), ("G", "FFT"), ("LESSTHAN", "TFF"), ("L", "TFF") })
        {
            string actual = string.Concat(new[] { 2, 3, 4 }.Select(value => QuestSystem.IntValueComparisson(value, 3, code) ? "T" : "F"));
            Assert.Equal(code + results, code + actual);
        }
    }
}
