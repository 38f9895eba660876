/*
 * A static event hub: SendGameSettingsUpdatedEvent raises GameSettingsUpdated and does nothing
 * when no handler is subscribed.
 */
namespace Evrario.Utils
{
    public class EvrarioEvents
    {
        public delegate void EventDelegate();

        public static event EventDelegate GameSettingsUpdated;
        public static void SendGameSettingsUpdatedEvent()
        {
            if (GameSettingsUpdated != null)
            {
                GameSettingsUpdated();
            }
        }
    }
}
