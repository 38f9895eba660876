/*
 * String constants that name the objective events passed to objective checks.
 */
using UnityEngine;

namespace Quests
{
    public class ObjectiveEvents
    {
        public const string TIME_FINISHED = "TimerFinished";
        public const string TEST_OBJECTIVE = "TestObjective";
    }
}
