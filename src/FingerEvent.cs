/*
 * Turns FingerGestures touch events into a floating joystick and drag-to-aim. A finger pressed in
 * the left zone (x up to xLeftJoyStick, y below yBtn) places the joystick under it until that same
 * finger lifts. The first drag that starts between xLeftJoyStick and xBJ becomes the look finger.
 * Each of its moves pitches GameSniper.playerController and yaws GameSniper.player by the distance
 * since the previous event, and ending that drag flattens roll and re-enables looking. All
 * handlers are wired in OnEnable and unwired in OnDisable.
 */
using UnityEngine;

public class FingerEvent: MonoBehaviour {
	private Vector2 beginFingerPos = new Vector2 ();
	/// <summary>
	/// -1 means no finger is currently steering the view.
	/// </summary>
	private int beginFingerIndex = -1;
	private Quaternion lowerBodyDeltaRotation = new Quaternion (), lowerBodyDeltaRotation2 = new Quaternion ();
	private bool bFingerMoveEnable = true;

	public static float yRotateValue = 0, xRotateValue = 0;
	private Vector3 rotateVec3 = new Vector3 ();
	private float xS, xSS;
	
	public GUITexture joyStickBg, joyStick;
	
	float xBJ = 750f;
	float yBtn = 425f;
	float xLeftJoyStick = 300f;
	float joyStickPressFingerIndex = -1;
	
	void Start () {
		// Layout values are given for an 800 x 480 screen and scaled here; on a 1600-wide screen
		// xSS is 0.5 and xBJ becomes 1500.
		xS = xSS = 800f / Screen.width;
		xBJ = xBJ * Screen.width / 800f;
		yBtn = yBtn * Screen.height / 480f;
		xLeftJoyStick = xLeftJoyStick * Screen.width / 800f;
	}
	
	void Update () {
	}
	
	public void FingerMoveEnable () {
		bFingerMoveEnable = true;
	}
	
	public void FingerMoveDisable () {
		bFingerMoveEnable = false;
	}
	
void OnEnable() {
    // subscribe to events here
    Debug.Log( "Registering finger gesture events from C# script" );
    FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
    FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
    FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
	FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
	FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
}

void OnDisable()
{
    // don't forget to unsubscribe events
    FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
    FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
    FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
	FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
	FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
}

	public void FingerGestures_OnFingerDown( int fingerIndex, Vector2 fingerPos)
	{
		if(GameData.gameState != GameState.GAMEPLAY)
			return;

		if(fingerPos.x <= xLeftJoyStick && fingerPos.y < yBtn)
		{
			joyStickPressFingerIndex = fingerIndex;
			joyStickBg.gameObject.SetActiveRecursively(true);
			joyStick.gameObject.SetActiveRecursively(true);

			// Centres both textures on the finger: a 100-pixel-wide inset pressed at x 200 gets x
			// 150.
			Rect p =joyStickBg.pixelInset;

			p.x = fingerPos.x - p.width*0.5f;
			p.y = fingerPos.y - p.height*0.5f;
			joyStickBg.pixelInset = p;
			
			p=joyStick.pixelInset;
			
			p.x = fingerPos.x - p.width*0.5f;
			p.y = fingerPos.y - p.height*0.5f;
			joyStick.pixelInset = p;
			joyStick.gameObject.SendMessage("JoystickAdjust");
		}
	}
	
	void FingerGestures_OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if(GameData.gameState != GameState.GAMEPLAY)
			return;

		if(joyStickPressFingerIndex == fingerIndex)
		{
			joyStick.gameObject.SendMessage("ResetJoystick");
			joyStickBg.gameObject.SetActiveRecursively(false);
			joyStick.gameObject.SetActiveRecursively(false);
			joyStickPressFingerIndex = -1;
		}
		else
		{
			// Lifting any finger other than the joystick one clears the fire-button flag.
			Player.bPressedFireBtn = false;
		}
	}
			

	private void FingerGestures_OnFingerMoveBegin( int fingerIndex, Vector2 fingerPos )
	{
		if(beginFingerIndex  == -1)
		{
			// A drag starting outside the look band disables looking until the next move end, and
			// leaves beginFingerIndex at -1.
			if (fingerPos.x > xBJ || fingerPos.x <= xLeftJoyStick)
			{
				bFingerMoveEnable = false;
				return ;
			}

			beginFingerPos = fingerPos;
			beginFingerIndex = fingerIndex;
		}
	}
	
	private void PlayerControllerRotate(Vector2 fingerPos)
	{
		// Degrees per pixel shrink with field of view, so zoomed aim turns slower: with xSS 1, fov
		// 30 and sensitivity 0.18, xS is about 0.09, so a 100-pixel drag turns about 9 degrees.
		xS = xSS * Camera.mainCamera.fov * 0.0167f * GameData.sensitivityValue;
		float yRotateValue = - ( fingerPos.y - beginFingerPos.y) * xS;
		float xRotateValue = (fingerPos.x - beginFingerPos.x) * xS;
		GameSniper.playerController.Rotate(yRotateValue, 0 , 0 );
		rotateVec3 = GameSniper.playerController.transform.eulerAngles;
		// z is forced to zero after every step so the controller keeps no roll.
		rotateVec3.z = 0;
		GameSniper.playerController.transform.eulerAngles = rotateVec3;

		GameSniper.player.Rotate(0, xRotateValue, 0);
		// Moving the reference point makes each event rotate by the step since the last event, not
		// by the whole drag.
		beginFingerPos = fingerPos;
	}

	private void FingerGestures_OnFingerMove( int fingerIndex, Vector2 fingerPos )
	{
		if(!GameSniper.playerController || GameData.gameState != GameState.GAMEPLAY)
		{
			return ;
		}

		if(beginFingerIndex == fingerIndex && bFingerMoveEnable)
		{
			PlayerControllerRotate(fingerPos);
			return;
		}
	}

	
	private void FingerGestures_OnFingerMoveEnd( int fingerIndex, Vector2 fingerPos )
	{
		if(beginFingerIndex == fingerIndex)
		{
			beginFingerIndex = -1;
		}
		
		if(!GameSniper.playerController )
		{
			return ;
		}

		 // Roll is flattened and looking re-enabled only once no finger is steering.
		 if(beginFingerIndex == -1)
		{
			rotateVec3 = GameSniper.playerController.transform.eulerAngles;
			rotateVec3.z = 0;
			GameSniper.playerController.transform.eulerAngles = rotateVec3;
			bFingerMoveEnable = true;
		 }
	}


}
