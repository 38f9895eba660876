namespace Quests
{
    /// <summary>
    /// A leaf objective that returns true when an event completes it. QuestAnd and QuestOr group
    /// these.
    /// </summary>
    public abstract class QuestObjective : QuestElement
    {
        /// <summary>
        /// Checks if the quest objective can be triggered
        /// </summary>
        /// <param name="questEvent"> The internal system event is passed to see if it corresponds to the defined quest</param>
        /// <param name="metaData"> Extra information is accompanies the event, optional</param>
        public abstract bool CheckEvent(string questEvent, object metaData = null);

        public QuestObjective(string id, SubQuest parentSubQuest) : 
            base(id, parentSubQuest)
        {

        }
    }
}
