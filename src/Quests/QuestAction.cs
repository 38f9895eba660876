/*
 * Base class for quest elements that act when Execute is called.
 */
namespace Quests
{
    public abstract class QuestAction : QuestElement
    {
        public abstract void Execute();

        public QuestAction(string id, SubQuest parentSubQuest) : base(id, parentSubQuest)
        {

        }
    }
}
