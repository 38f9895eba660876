/*
 * An objective that matches one event type and compares an int carried in TargetValueMetadata
 * against a target, using a comparator string interpreted by QuestSystem.IntValueComparisson. In
 * accumulating mode it adds each matching value to a running total, saves that total under the
 * element's save id, and compares the total. Otherwise each event is judged on its own value.
 * Load, Save and DeleteSave extend the base persistence with that total.
 */
using Core.Utils;

namespace Quests
{
    public class ObjectiveTargetValue : QuestObjective
    {
        private string m_eventType;
        private string m_comparator;
        private int m_targetValue;
        private bool m_accumulates;
        private int m_accumulatedValue;

        public bool IsAccumulative { get { return m_accumulates; } }
        public int AccumulateValue { get { return m_accumulatedValue; } }

        public int TargetValue { get { return m_targetValue; } }

        public ObjectiveTargetValue(string id, SubQuest parentSubQuest, string description, string eventType, string comparator, int targetValue, bool accumulates) :
            base(id, parentSubQuest)
        {
            m_eventType = eventType;
            m_comparator = comparator;
            m_targetValue = targetValue;
            m_accumulates = accumulates;
        }

        public override bool CheckEvent(string questObjEvent, object metaData = null)
        {
            if(m_eventType == questObjEvent)
            {
                // A matching event must carry a boxed TargetValueMetadata; null or any other type
                // makes this cast throw.
                TargetValueMetadata metadata = (TargetValueMetadata)metaData;
                if(m_accumulates)
                {
                    // Example: events carrying 4, 3 and 5 raise the total to 4, 7 and 12, so
                    // against a target of 10 only the third total reaches it.
                    m_accumulatedValue += metadata.value;
                    Save();
                    return QuestSystem.IntValueComparisson(m_accumulatedValue, m_targetValue, m_comparator);
                }

                return QuestSystem.IntValueComparisson(metadata.value, m_targetValue, m_comparator);
            }

            return false;
        }

        protected override void Load()
        {
            base.Load();
            // Load runs from the QuestElement constructor, before this class's constructor body,
            // so the stored total is already restored when the body runs.
            m_accumulatedValue = SaveDataManager.GetInt("objectiveAccumulation", m_saveId, 0);
        }

        protected override void Save()
        {
            SaveDataManager.SetInt("objectiveAccumulation", m_saveId, m_accumulatedValue);
            base.Save();
        }

        public override void Reset()
        {
            base.Reset();
            // base.Reset calls the overridden DeleteSave, which removes the stored total; the
            // in-memory total is then zeroed.
            m_accumulatedValue = 0;
        }

        protected override void DeleteSave()
        {
            base.DeleteSave();
            SaveDataManager.DeleteKey("objectiveAccumulation", m_saveId);
        }
    }

    /// <summary>
    /// Boxed as an event's metadata object; the value cannot change after construction.
    /// </summary>
    public struct TargetValueMetadata
    {
        private int m_value;
        public TargetValueMetadata(int value)
        {
            m_value = value;
        }

        public int value { get { return m_value; } }
    }
}
