/*
 * An objective met by any event whose name equals the configured event type; the metadata is
 * ignored.
 */
using Core.Utils;

namespace Quests
{
    public class ObjectiveWaitEvent : QuestObjective
    {
        private string m_eventType;

        public ObjectiveWaitEvent(string id, SubQuest parentSubQuest, string eventType) :
            base(id, parentSubQuest)
        {
            m_eventType = eventType;
        }

        public override bool CheckEvent(string questObjEvent, object metaData = null)
        {
            // String == is an ordinal comparison, so case must match exactly.
            bool eventFinished = questObjEvent == m_eventType;

            return eventFinished;
        }
    }
}
