// Stand-in for the on-screen joystick plug-in (VCtrlsJoystick, VCtrlsManager): the host feeds the stick's
// vector with Feed(v); OnPress(false) releases the stick and zeroes it.
using System.Collections.Generic;
using UnityEngine;

public static class VCtrlsManager
{
	// Each joystick under its GameObject's name.
	public static Dictionary<string, VCtrlsJoystick> Stick = new Dictionary<string, VCtrlsJoystick>();
}

public class VCtrlsJoystick : MonoBehaviour
{
	private Vector2 vector;

	void Awake()
	{
		VCtrlsManager.Stick[gameObject.name] = this;
	}

	void OnDestroy()
	{
		VCtrlsJoystick registered;
		if (VCtrlsManager.Stick.TryGetValue(gameObject.name, out registered) && registered == this)
			VCtrlsManager.Stick.Remove(gameObject.name);
	}

	public void Feed(Vector2 v)
	{
		vector = v;
	}

	public Vector2 GetVector()
	{
		return vector;
	}

	public void OnPress(bool pressed)
	{
		if (!pressed)
			vector = Vector2.zero;
	}
}
