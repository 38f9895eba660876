using System.Collections.Generic;

namespace Quests
{
    /// <summary>
    /// A quest: its sub-quests, the triggers that must all fire before it may start, and the
    /// rewards its completion gives. Each part registers itself when it is made.
    /// </summary>
    public class Quest
    {
        private string m_id;
        private List<SubQuest> m_subQuests = new List<SubQuest>();
        private List<QuestTriggerCondition> m_triggers = new List<QuestTriggerCondition>();
        private List<Reward> m_rewards = new List<Reward>();

        public Quest(string id)
        {
            m_id = id;
        }

        public string Id { get { return m_id; } }
        public List<SubQuest> SubQuests { get { return m_subQuests; } }
        public List<QuestTriggerCondition> Triggers { get { return m_triggers; } }
        public List<Reward> Rewards { get { return m_rewards; } }

        public void AddSubQuest(SubQuest subQuest)
        {
            m_subQuests.Add(subQuest);
        }

        public void AddTrigger(QuestTriggerCondition trigger)
        {
            m_triggers.Add(trigger);
        }

        public void AddReward(Reward reward)
        {
            m_rewards.Add(reward);
        }
    }
}
