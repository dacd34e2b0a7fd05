// Stand-in for the on-screen joystick script on the knob that FingerEvent messages.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	Rect restInset;

	/// <summary>The knob's place now becomes its rest place.</summary>
	void JoystickAdjust()
	{
		restInset = GetComponent<GUITexture>().pixelInset;
	}

	/// <summary>Puts the knob back at its rest place.</summary>
	void ResetJoystick()
	{
		GetComponent<GUITexture>().pixelInset = restInset;
	}
}
