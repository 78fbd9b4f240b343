/*
 * Shared input settings that any script can read without an instance.
 */
using UnityEngine;

public static class JoystickMode  {

	public enum MODE {CURSOR,BUTTONS,JOYSTICK};
	public static MODE mode = MODE.CURSOR;
	public static bool isOnPC = false;

}
