/*
 * Base class of each quest part. It records its id and owning subquest, keys its saved data by the
 * parent quest's id joined to its own id, loads the running flag, and registers itself with the
 * subquest. Setting IsRunning writes the flag straight to SaveDataManager and asks it to save.
 */
using Core.Utils;

namespace Quests
{


    public abstract class QuestElement
    { 
        protected string m_id;
        protected SubQuest m_parentSubquest;
        protected bool m_isRunning;
        protected string m_saveId;

        public QuestElement(string id, SubQuest parentSubQuest)
        {
            m_id = id;
            m_parentSubquest = parentSubQuest;
            // Ids are joined with no separator, so quest "A" with element "1" and quest "A1" with
            // element "" both give the key "A1".
            m_saveId = m_parentSubquest.ParentQuest.Id + m_id;
            // Load is virtual and runs here, before derived constructors assign their fields.
            Load();
            parentSubQuest.AddElement(this);
        }

        public bool IsRunning { get { return m_isRunning; } set { m_isRunning = value; Save(); } }

        public virtual void Reset()
        {
            DeleteSave();
        }

        protected virtual void Save()
        {
            SaveDataManager.SetBool("questComplete", m_saveId, m_isRunning);
            Core.Utils.SaveDataManager.Instance.Save(false);
        }
        protected virtual void Load()
        {
            m_isRunning = SaveDataManager.GetBool("questComplete", m_saveId, false);
        }
        protected virtual void DeleteSave()
        {
            SaveDataManager.DeleteKey("questComplete", m_saveId);
        }
    }
}
