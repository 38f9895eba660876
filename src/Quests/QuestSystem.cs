using System;
using System.Collections.Generic;
using Core.Events;
using Core.Utils;
using Core.XP;

namespace Quests
{
    /// <summary>
    /// Runs the quests it is given. A quest starts once its triggers have all fired and its
    /// conditions hold: its elements run and its actions are executed. Events go to the goals of
    /// running quests; a quest whose goals are all met completes, gives its rewards as XP and sends
    /// QUEST_COMPLETE to the other quests' triggers.
    /// </summary>
    public class QuestSystem : MonoSingleton<QuestSystem>
    {
        private const string COMPLETED_KEY = "quest_completed_";

        private List<Quest> m_quests = new List<Quest>();

        protected override void Init()
        {
            QuestEvents.SendQuestSystemActivatedEvent();
        }

        public void AddQuest(Quest quest)
        {
            m_quests.Add(quest);
            TryToStart(quest);
        }

        public bool IsQuestCompleted(string questName)
        {
            return SaveDataManager.GetBool(COMPLETED_KEY, questName, false);
        }

        /// <summary>
        /// The comparator names a Core.Utils.Operator; G and L stand for GREATER and LESSTHAN.
        /// </summary>
        public static bool IntValueComparisson(int value, int target, string comparator)
        {
            Operator op = comparator == "G" ? Operator.GREATER
                : comparator == "L" ? Operator.LESSTHAN
                : (Operator)Enum.Parse(typeof(Operator), comparator);
            switch (op)
            {
                case Operator.GREATER:
                    return value > target;
                case Operator.LESSTHAN:
                    return value < target;
                default:
                    return value == target;
            }
        }

        /// <summary>
        /// The quests are completed once every quest has seen the event, so a quest that a
        /// completion starts does not see it, and QUEST_COMPLETE goes out once all of them are
        /// completed, so none is started or completed again by another's QUEST_COMPLETE.
        /// </summary>
        public void SendQuestObjectiveEvent(string questObjEvent, object metaData)
        {
            List<Quest> completed = new List<Quest>();
            foreach (Quest quest in m_quests.ToArray())
            {
                if (IsQuestCompleted(quest.Id))
                {
                    continue;
                }
                if (IsRunning(quest))
                {
                    quest.SubQuests.ForEach(subQuest => subQuest.CheckEvent(questObjEvent, metaData));
                    if (quest.SubQuests.TrueForAll(subQuest => subQuest.IsDone()))
                    {
                        completed.Add(quest);
                    }
                }
                else
                {
                    foreach (QuestTriggerCondition trigger in quest.Triggers)
                    {
                        trigger.IsTriggered |= trigger.CheckEvent(questObjEvent, metaData);
                    }
                    TryToStart(quest);
                }
            }
            completed.ForEach(Complete);
            completed.ForEach(quest => SendQuestObjectiveEvent(TriggerEvents.QUEST_COMPLETE, new QuestFinishedMetadata(quest.Id)));
        }

        private bool IsRunning(Quest quest)
        {
            return quest.SubQuests.Exists(subQuest => subQuest.Elements.Exists(element => element.IsRunning));
        }

        private void TryToStart(Quest quest)
        {
            if (IsQuestCompleted(quest.Id) || IsRunning(quest) || !quest.Triggers.TrueForAll(trigger => trigger.IsTriggered))
            {
                return;
            }
            foreach (SubQuest subQuest in quest.SubQuests)
            {
                if (!subQuest.Elements.TrueForAll(element => !(element is QuestCondition) || ((QuestCondition)element).Condition()))
                {
                    return;
                }
            }
            QuestEvents.SendQuestStartedEvent(quest.Id);
            foreach (SubQuest subQuest in quest.SubQuests)
            {
                subQuest.Elements.ForEach(element => element.IsRunning = true);
            }
            foreach (SubQuest subQuest in quest.SubQuests)
            {
                subQuest.Elements.ForEach(element => (element as QuestAction)?.Execute());
            }
        }

        private void Complete(Quest quest)
        {
            foreach (SubQuest subQuest in quest.SubQuests)
            {
                subQuest.Elements.ForEach(element => element.IsRunning = false);
            }
            SaveDataManager.SetBool(COMPLETED_KEY, quest.Id, true);
            SaveDataManager.Instance.Save(false);
            foreach (Reward reward in quest.Rewards)
            {
                MonoSingleton<XPManager>.Instance.GiveXP(reward.Ammount);
            }
            QuestEvents.SendQuestCompletedEvent(quest.Id);
        }
    }
}
