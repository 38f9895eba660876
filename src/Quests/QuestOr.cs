/*
 * Groups objectives where any one is enough: each event is passed to the objectives in turn, and
 * the first true result ends the check.
 */
using Core.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace Quests
{
    public class QuestOr : QuestElement
    {        
        private List<QuestObjective> m_objectives = new List<QuestObjective>();

        public QuestOr(string id, SubQuest parentSubQuest) : base(id, parentSubQuest)
        {
           
        }

        public bool CheckEvent(string questEvent, object metaData = null)
        {
            for(int i = 0; i < m_objectives.Count; i++)
            {
                QuestObjective obj = m_objectives[i];
                // Objectives after the first success do not see this event, so an accumulating
                // objective later in the list misses that value.
                if(obj.CheckEvent(questEvent, metaData))
                {
                    return true;
                }
            }

            // An empty group never succeeds, and nothing is kept between events.
            return false;          
        }

        public void AddObjective(QuestObjective objective)
        {
            m_objectives.Add(objective);
        }
    }
}
