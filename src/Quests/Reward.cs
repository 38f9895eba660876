/*
 * Holds an int amount and adds itself to the given quest's rewards when constructed.
 */
namespace Quests
{
    public class Reward
    {
        private int m_ammount;

        public Reward(Quest quest, int ammount)
        {
            m_ammount = ammount;
            quest.AddReward(this);
        }

        public int Ammount { get { return m_ammount; } }
    }
}
