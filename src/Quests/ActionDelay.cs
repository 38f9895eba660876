/*
 * Waits a set number of seconds on a shared coroutine runner, then sends the TIME_FINISHED
 * objective event with no metadata to the quest system.
 */
using Core.Utils;
using System.Collections;
using UnityEngine;

namespace Quests
{
    public class ActionDelay : QuestAction
    {
        private float m_time;

        public ActionDelay(string id, SubQuest parentSubQuest, float timer) : 
            base(id, parentSubQuest)
        {
            m_time = timer;
        }

        private static IEnumerator Delay(float delay)
        {
            // WaitForSeconds uses scaled time, so pausing via Time.timeScale stretches the delay.
            yield return new WaitForSeconds(delay);

            QuestSystem.Instance.SendQuestObjectiveEvent(ObjectiveEvents.TIME_FINISHED, null);
        }

        public override void Execute()
        {
            // Execute returns at once; the event arrives later.
            CoroutineHelper.Instance.Run(Delay(m_time));
        }
    }
}
