/*
 * Plays a character's animation clips by name: movement and firing clips loop, while death and
 * reload clips play once. When a reload clip stops, it sends ReloadComplete to the same object's
 * other components.
 */
using UnityEngine;

public class GangsterAnimNew : MonoBehaviour {
	private string preAimName;
	private bool bReload;
	private bool bTest;
	private AnimationState shoot;
	// Use this for initialization
	void Start () {
		animation.Stop ();
		animation.wrapMode = WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () {
		if(bReload)
		{
			if(!animation.isPlaying)
			{
				SendMessage("ReloadComplete");
				bReload=false;
			}
		}
		if(Player.bGameOver)
		{
			animation.Stop ();
			return;
		}
		
		// After a looping clip is requested, it is cross-faded again while nothing is playing yet.
		// The retry stops once playback is seen.
		if(bTest)
		{
			if(!animation.isPlaying)
				animation.CrossFade(preAimName);
			else
				bTest=false;
		}
	}
	public void playAnimByName(string animName)
	{
		preAimName=animName;
		if(animName.StartsWith("death") ||animName.Contains("reload"))
		{
			if(animName.Contains("reload"))
			{
				animation[animName].wrapMode=WrapMode.Once;
				animation.CrossFade(animName);
				bReload=true;
			}else{
				animation[animName].wrapMode=WrapMode.Once;
				animation.CrossFade(animName);
			}
			bTest=false;
		}else{
			animation.wrapMode=WrapMode.Loop;
			animation.CrossFade(animName);
			bTest=true;
		}
	}

}
