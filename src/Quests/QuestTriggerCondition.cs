/*
 * Base class for trigger conditions that register with their quest when constructed and test
 * incoming trigger events. IsTriggered is a plain flag that CheckEvent never sets and that Reset
 * clears.
 */
namespace Quests
{
    public abstract class QuestTriggerCondition
    {
        protected bool m_isTriggered;

        public QuestTriggerCondition(Quest quest)
        {
            quest.AddTrigger(this);
        }

        public bool IsTriggered
        {
            get { return m_isTriggered; }
            set { m_isTriggered = value; }
        }

        public void Reset()
        {
            m_isTriggered = false;
        }

        public abstract bool CheckEvent(string triggerEvent, object metaData = null);
    }
}
