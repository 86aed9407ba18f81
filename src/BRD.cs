global using TouchInfo = BRD.TouchInfo;
using UnityEngine;
using System.Collections;

/// <summary>
/// Shared helpers: this frame's touch (Unity reports a touch as the mouse), the native screen size and
/// delayed calls.
/// </summary>
public static class BRD {

	public enum TouchInfo {
		None,
		Began,
		Moved,
		Ended,
		// A tap, as the result screen waits for it.
		CLICK = Began
	}

	public static TouchInfo GetTouchInfo()
	{
		if (Input.GetMouseButtonDown(0)) return TouchInfo.Began;
		if (Input.GetMouseButtonUp(0)) return TouchInfo.Ended;
		if (Input.GetMouseButton(0)) return TouchInfo.Moved;
		return TouchInfo.None;
	}

	// In screen pixels.
	public static Vector2 GetTouchPosition()
	{
		return Input.mousePosition;
	}

	// The native screen size, in the units of the native banner.
	public static Vector2 getViewPoint()
	{
		return new Vector2(NativePlugin.getScreenSizeX(), NativePlugin.getScreenSizeY());
	}

	public static IEnumerator DelayMethod(float waitTime, System.Action action)
	{
		yield return new WaitForSeconds(waitTime);
		action();
	}
}
