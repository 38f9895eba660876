/*
 * A quest condition whose result is the bool fixed at construction.
 */
namespace Quests
{
    public class ConditionCheckValue : QuestCondition
    {
        private bool m_value;
        public ConditionCheckValue(string id, SubQuest parentSubQuest, bool value) : base(id, parentSubQuest)
        {
            m_value = value;
        }

        public override bool Condition()
        {
            // The value never changes after construction.
            return m_value;
        }
    }
}
