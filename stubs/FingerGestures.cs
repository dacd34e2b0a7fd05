// Stand-in for FingerGestures: the five finger events FingerEvent subscribes to, and a tracker the
// host feeds with each finger's down, move and up.
using System.Collections.Generic;
using UnityEngine;

public static class FingerGestures
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerMoveEventHandler(int fingerIndex, Vector2 fingerPos);

	public static event FingerDownEventHandler OnFingerDown;
	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerMoveEventHandler OnFingerMoveBegin;
	public static event FingerMoveEventHandler OnFingerMove;
	public static event FingerMoveEventHandler OnFingerMoveEnd;

	class Finger { public Vector2 downPos; public float downTime; public bool moving; }
	static readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

	public static void Down(int finger, Vector2 pos)
	{
		fingers[finger] = new Finger { downPos = pos, downTime = Time.time };
		if (OnFingerDown != null) OnFingerDown(finger, pos);
	}

	/// <summary>The first move of a finger begins a drag from where it went down.</summary>
	public static void Move(int finger, Vector2 pos)
	{
		Finger f;
		if (!fingers.TryGetValue(finger, out f)) return;
		if (!f.moving)
		{
			f.moving = true;
			if (OnFingerMoveBegin != null) OnFingerMoveBegin(finger, f.downPos);
		}
		if (OnFingerMove != null) OnFingerMove(finger, pos);
	}

	public static void Up(int finger, Vector2 pos)
	{
		Finger f;
		if (!fingers.TryGetValue(finger, out f)) return;
		fingers.Remove(finger);
		if (f.moving && OnFingerMoveEnd != null) OnFingerMoveEnd(finger, pos);
		if (OnFingerUp != null) OnFingerUp(finger, pos, Time.time - f.downTime);
	}
}
