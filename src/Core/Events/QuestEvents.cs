/*
 * Static broadcast hub for quest signals: two events pass a quest id string and one passes
 * nothing, and each Send method checks for subscribers first, so raising with no listeners does
 * nothing.
 */
using UnityEngine;

namespace Core.Events
{
	public class QuestEvents
	{
		public delegate void QuestEvent(string questId);

		public delegate void BasicDelgate();

		public static event QuestEvent QuestCompleted;

		public static void SendQuestCompletedEvent(string questId)
		{
			if (QuestCompleted != null)
			{
				QuestCompleted(questId);
			}
		}

		public static event QuestEvent QuestStarted;

		public static void SendQuestStartedEvent(string questId)
		{
			if (QuestStarted != null)
			{
				QuestStarted(questId);
			}
		}

		public static event BasicDelgate QuestSystemActivated;

		public static void SendQuestSystemActivatedEvent()
		{
			if (QuestSystemActivated != null)
			{
				QuestSystemActivated();
			}
		}
	}
}
