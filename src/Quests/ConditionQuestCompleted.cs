/*
 * A quest condition that holds when the named quest's completion state, as reported by
 * QuestSystem, equals the expected flag.
 */
using UnityEngine;

namespace Quests
{
    public class ConditionQuestCompleted : QuestCondition
    {
        private string m_questName;
        private bool m_completed;

        public ConditionQuestCompleted(string id, SubQuest parentSubQuest, string tutorial, bool completed) : 
            base(id, parentSubQuest)
        {
            m_questName = tutorial;
            m_completed = completed;
        }

        public override bool Condition()
        {
            // With completed set to false, the condition holds only while that quest is not yet
            // completed.
            return QuestSystem.Instance.IsQuestCompleted(m_questName) == m_completed;
        }
    }
}
