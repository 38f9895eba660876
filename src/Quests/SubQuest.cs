using System.Collections.Generic;

namespace Quests
{
    /// <summary>
    /// One part of a quest, holding its elements. Its goals are its And/Or groups when it has any,
    /// whose objectives are then reached through them; otherwise its objectives. A goal that is met
    /// stops running, and the part is done when no goal runs.
    /// </summary>
    public class SubQuest
    {
        private Quest m_parentQuest;
        private List<QuestElement> m_elements = new List<QuestElement>();

        public SubQuest(Quest parentQuest)
        {
            m_parentQuest = parentQuest;
            parentQuest.AddSubQuest(this);
        }

        public Quest ParentQuest { get { return m_parentQuest; } }
        public List<QuestElement> Elements { get { return m_elements; } }

        public void AddElement(QuestElement element)
        {
            m_elements.Add(element);
        }

        public List<QuestElement> GetGoals()
        {
            List<QuestElement> groups = m_elements.FindAll(element => element is QuestAnd || element is QuestOr);
            return groups.Count > 0 ? groups : m_elements.FindAll(element => element is QuestObjective);
        }

        public void CheckEvent(string questEvent, object metaData)
        {
            foreach (QuestElement goal in GetGoals())
            {
                if (goal.IsRunning)
                {
                    bool met = goal is QuestAnd ? ((QuestAnd)goal).CheckEvent(questEvent, metaData)
                        : goal is QuestOr ? ((QuestOr)goal).CheckEvent(questEvent, metaData)
                        : ((QuestObjective)goal).CheckEvent(questEvent, metaData);
                    if (met)
                    {
                        goal.IsRunning = false;
                    }
                }
            }
        }

        public bool IsDone()
        {
            return GetGoals().TrueForAll(goal => !goal.IsRunning);
        }
    }
}
