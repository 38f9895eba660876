/*
 * Exposes three parameterless static events, each with a Send method that raises it only when at
 * least one handler is subscribed, so any code can broadcast app-wide signals without holding
 * listener references.
 */
using UnityEngine;

namespace Core.Events
{
	public class GeneralEvents
	{
		public delegate void GameEvent();

		public static event GameEvent SystemBackPressed;

		public static void SendSystemBackPressedEvent()
		{
			if (SystemBackPressed != null)
			{
				SystemBackPressed();
			}
		}

		public static event GameEvent FacebookAccountSwapped;

		public static void SendFacebookAccountSwappedEvent()
		{
			if (FacebookAccountSwapped != null)
			{
				FacebookAccountSwapped();
			}
		}

		public static event GameEvent SlowDeviceChecked;

		public static void SendSlowDeviceCheckedEvent()
		{
			if (SlowDeviceChecked != null)
			{
				SlowDeviceChecked();
			}
		}
	}
}
