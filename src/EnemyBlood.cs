/*
 * Shows short-lived enemy feedback on the HUD in response to Messenger events: a health slider, a
 * kill message that drifts upward, and a wave banner that slides sideways while flashing green and
 * red. Each show handler activates a widget, stamps Time.time and sets that widget's flag. Update
 * hides each widget once its timeout passes, and hides everything at once when the game leaves
 * GAMEPLAY. When Player.bSight is true the enemyBloodS and enemyMsgS widgets are used instead of
 * the plain ones, and only one of each pair is visible at a time.
 */
using UnityEngine;

public class EnemyBlood : MonoBehaviour {
	public UISlider enemyBlood;
	public UISlider enemyBloodS;
	public UILabel enemyMsg;
	public UILabel enemyMsgS;
	
	private float showBloodSTime;
	private bool bShowBlood;
	
	private float showMsgSTime;
	private bool bShowMsg;
	
	public UILabel wave;
	private bool bShowWave;
	private float showWaveSTime;
	
	private Vector3 moveVec3 = new Vector3();
	private Vector3 moveWave = new Vector3();

	private Vector3 preMsgPos, preMsgSPos, preWavePos;


	// Use this for initialization
	void Start () {
		// Broadcasters must use these names with the same argument types (float, string, string),
		// or Messenger throws on the mismatch.
		Messenger<float>.AddListener("showEnemyBlood", showEnemyBlood);
		Messenger<string>.AddListener("showKillEnemyMsg", showKillEnemyMsg);	
		Messenger<string>.AddListener("showWave", showWave);
		
		moveVec3.x = moveVec3.z = 0;
		// Speeds are in units per second because Update scales them by Time.deltaTime; on a
		// 960-pixel-high screen the message rises 100 * 960 / 480 = 200 per second.
		moveVec3.y = 100 * Screen.height / 480f;
		
		moveWave.y = moveWave.z = 0;
		moveWave.x = 480 * Screen.width / 800f;
		
		// Start positions are cached so each new message or wave restarts from the same spot after
		// Update has moved it.
		preMsgPos = enemyMsg.gameObject.transform.position;
		preMsgSPos = enemyMsgS.gameObject.transform.position;
		preWavePos = wave.gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		if(GameData.gameState != GameState.GAMEPLAY)
		{
			if(bShowBlood)
			{
				enemyBlood.gameObject.SetActiveRecursively(false);
				enemyBloodS.gameObject.SetActiveRecursively(false);
				bShowBlood = false;
			}
			
			if(bShowMsg)
			{
				enemyMsg.gameObject.SetActiveRecursively(false);
				enemyMsgS.gameObject.SetActiveRecursively(false);
				bShowMsg = false;
			}
				
			if(bShowWave)
			{
				wave.gameObject.SetActiveRecursively(false);
				bShowWave = false;
			}
			
			return ;
		}
		
		// Each showEnemyBlood call resets the stamp, so the slider stays up until two seconds pass
		// with no new hit.
		if(bShowBlood && Time.time - showBloodSTime > 2f)
		{
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			bShowBlood = false;
		}
		
		if(bShowMsg)
		{
			if(Time.time - showMsgSTime > 1.5f )
			{
				enemyMsg.gameObject.SetActiveRecursively(false);
				enemyMsgS.gameObject.SetActiveRecursively(false);
				bShowMsg = false;
			}
			else
			{
				if(enemyMsg.gameObject.active)
				{
					enemyMsg.gameObject.transform.Translate(moveVec3 * Time.deltaTime);
				}
				
				if(enemyMsgS.gameObject.active)
				{
					enemyMsgS.gameObject.transform.Translate(moveVec3 * Time.deltaTime);
				}
			}
		}
		
		if(bShowWave)
		{
			if(Time.time - showWaveSTime > 5f)
			{
				wave.gameObject.SetActiveRecursively(false);
				bShowWave = false;
			}
			else
			{
				wave.gameObject.transform.Translate(moveWave * Time.deltaTime);
			}
		}
	}
	
	public void showEnemyBlood(float val)
	{
		
		// A value of zero hides both sliders at once without touching the timer or the flag.
		if(val == 0)
		{
			enemyBlood.gameObject.SetActiveRecursively(false);
			enemyBloodS.gameObject.SetActiveRecursively(false);
			return ;
		}
		
		if(Player.bSight)
		{
			enemyBloodS.gameObject.SetActiveRecursively(true);
			enemyBloodS.sliderValue = val;
			enemyBlood.gameObject.SetActiveRecursively(false);
		}
		else
		{
			enemyBloodS.gameObject.SetActiveRecursively(false);
			enemyBlood.gameObject.SetActiveRecursively(true);
			enemyBlood.sliderValue = val;
		}
		
		showBloodSTime = Time.time;
		bShowBlood = true;
	}
	
	public void showKillEnemyMsg(string msg)
	{	
		if(Player.bSight )
		{
			enemyMsgS.gameObject.SetActiveRecursively(true);
			enemyMsgS.gameObject.transform.position = preMsgSPos;
			enemyMsgS.text = msg;
			enemyMsg.gameObject.SetActiveRecursively(false);
		}
		else
		{
			enemyMsgS.gameObject.SetActiveRecursively(false);
			enemyMsg.gameObject.SetActiveRecursively(true);
			enemyMsg.gameObject.transform.position = preMsgPos;
			enemyMsg.text = msg;	
		}
		
		showMsgSTime = Time.time;
		bShowMsg = true;
	}

	/// <summary>
	/// Runs every 0.3 s while bShowWave holds, flipping the colour (any colour other than green
	/// becomes green); the first run after Update clears the flag hides the banner and ends the
	/// chain.
	/// </summary>
	public void changeColor()
	{
		if(wave.color == Color.green)
			wave.color = Color.red;
		else
			wave.color = Color.green;
			
		if(bShowWave)
		{
			Invoke("changeColor",0.3f);
		}
		else
		{
			wave.gameObject.SetActiveRecursively(false);
		}
	}
	
	public void showWave(string str)
	{	
		wave.text = str;
		wave.gameObject.transform.position = preWavePos;
		bShowWave = true;
		showWaveSTime = Time.time;
		wave.gameObject.SetActiveRecursively(true);
		Invoke("changeColor",0.3f);
	}
}
