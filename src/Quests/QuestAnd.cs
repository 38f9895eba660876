/*
 * Groups objectives that must all be met, not necessarily by the same event. Each objective has a
 * parallel completed flag. Once an objective reports true, its flag stays set and it is no longer
 * asked, so later events go only to pending objectives.
 */
using Core.Utils;
using System.Collections.Generic;
using UnityEngine;

namespace Quests
{
    public class QuestAnd : QuestElement
    {        
        private List<QuestObjective> m_objectives = new List<QuestObjective>();
        private List<bool> m_completed = new List<bool>();

        public QuestAnd(string id, SubQuest parentSubQuest) : base(id, parentSubQuest)
        {
           
        }

        public bool CheckEvent(string questEvent, object metaData = null)
        {
            // An empty group returns true for any event.
            bool completed = true;

            for(int i = 0; i < m_objectives.Count; i++)
            {
                QuestObjective obj = m_objectives[i];
                // Because met objectives are skipped, an accumulating objective stops receiving
                // values once it is met.
                if(!m_completed[i])
                {
                    m_completed[i] = obj.CheckEvent(questEvent, metaData);
                }
                // The loop does not stop at the first false, so every pending objective still sees
                // the event.
                completed = completed && m_completed[i];
            }

            return completed;
        }

        public override void Reset()
        {
            // base.Reset deletes the saved running flag; the completed flags exist only in memory.
            base.Reset();
            // Met objectives are forgotten too, so each one has to be met again.
            for(int i = 0; i < m_completed.Count; i++)
            {
                m_completed[i] = false;
            }
        }

        /// <summary>
        /// Completed flags are not written; only the base running flag is saved.
        /// </summary>
        protected override void Save()
        {
            base.Save();
        }

        public void AddObjective(QuestObjective objective)
        {
            // Both lists must stay aligned index for index, which holds as long as objectives are
            // added only through this method.
            m_objectives.Add(objective);
            m_completed.Add(false);
        }
    }
}
