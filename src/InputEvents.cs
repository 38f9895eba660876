/*
 * A static event hub that passes press-down and press-up signals to any subscribed listeners.
 */
using UnityEngine;

public class InputEvents
{
	public delegate void InputEvent(PressType press);

	public enum PressType
	{
		DOWN,
		UP
	}

	public static event InputEvent Input;

	public static void SendInputEvent(PressType press)
	{
		if (InputEvents.Input != null) {
			InputEvents.Input(press);
		}
	}
}
