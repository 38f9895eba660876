namespace Quests
{
    /// <summary>
    /// Must hold for its quest to start.
    /// </summary>
    public abstract class QuestCondition : QuestElement
    {
        public QuestCondition(string id, SubQuest parentSubQuest) : base(id, parentSubQuest)
        {
        }

        public abstract bool Condition();
    }
}
