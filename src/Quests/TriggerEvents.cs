/*
 * String constants naming trigger events; TriggerQuestFinished reacts to QUEST_COMPLETE.
 */
namespace Quests
{
    public class TriggerEvents
    {
        public const string QUEST_COMPLETE = "QuestComplete";
    }
}
