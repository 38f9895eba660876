/*
 * A trigger that fires when a QuestComplete event names the quest it waits for. The name is
 * carried in a boxed QuestFinishedMetadata.
 */
namespace Quests
{
    public class TriggerQuestFinished : QuestTriggerCondition
    {
        private string m_questName;

        public TriggerQuestFinished(Quest parentQuest, string questName) : base(parentQuest)
        {
            m_questName = questName;
        }

        public override bool CheckEvent(string triggerEvent, object metadata)
        {
            if (triggerEvent == TriggerEvents.QUEST_COMPLETE)
            {
                // The cast happens only for QuestComplete events, so those events must carry
                // QuestFinishedMetadata, while other events may pass anything.
                QuestFinishedMetadata questMetadata = (QuestFinishedMetadata)metadata;
                // The names must match exactly; a default QuestFinishedMetadata has a null name
                // and matches only a null quest name.
                if(questMetadata.QuestName == m_questName)
                {
                    return true;
                }
            }

            return false;
        }
    }

    public struct QuestFinishedMetadata
    {
        private string m_questName;
        public QuestFinishedMetadata(string questname)
        {
            m_questName = questname;
        }

        public string QuestName { get { return m_questName; } }
    }
}
