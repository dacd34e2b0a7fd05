/*
 * Shows the game over panel and handles its buttons. showGameOver replays the panel tween and
 * saves bullets. It then sets GAMEOVER, fills the kill and headshot labels, and picks the win or
 * fail text and sound. Finally it schedules ads 1.5 seconds later. ResponseGameOverBtn either
 * restarts play or hands control to a store screen.
 */
using UnityEngine;

public class OverLineFire : MonoBehaviour {

   public GameObject gameOverObj;

   public UILabel kills;
   public UILabel headShots;
   public UILabel result;

   public  GameObject playObj;

     public TweenPosition tweenPos;

	// Use this for initialization
	void Start () {

        Messenger<string>.AddListener("ResponseGameOverBtn", ResponseGameOverBtn);
        Messenger<bool>.AddListener("showGameOver", showGameOver);
	}

	// Update is called once per frame
	void Update () {
	
	}


    public void showGameOver(bool bwin)
    {
      
        // The tween is reset before Play so it runs from its start each time the panel opens.
        tweenPos.Reset();
        tweenPos.Play(true);

        GameData.saveGunBullets();
        GameData.gameState = GameState.GAMEOVER; 
        gameOverObj.SetActiveRecursively(true);

        kills.text = string.Empty + GameData.kills;
        headShots.text = string.Empty + GameData.headshots;

       
        if(bwin)
        {
            result.text = "YOU WIN!";
            Messenger.Broadcast("PlayWin"); 
        }
        else
        {
             result.text = "YOU FAIL!";
             Messenger.Broadcast("PlayFail"); 
        }

        // rateCount is saved before the call, so the rate prompt appears on the first three game
        // overs only.
        if(GameData.rateCount < 3)
        {
            GameData.saveRateCount(GameData.rateCount + 1);
            U3dCallAndroid.rateGame();
        }

        // Invoke finds the method by name, so renaming DelayShowAds silently stops the delayed
        // call.
        Invoke("DelayShowAds", 1.5f);
 
    }



    public void DelayShowAds()
    {
        U3dCallAndroid.showAllAds();
    }

    public void ResponseGameOverBtn(string btnStr)
    {
        if("RestartBtn".Equals(btnStr))
        {
            gameOverObj.SetActiveRecursively(false);
            // Same broadcast order as the store's play button: show the HUD, start the game, then
            // refresh the HUD values.
            Messenger.Broadcast("ShowPlay"); 

            Messenger.Broadcast("startGame");
            Messenger.Broadcast("updatePlayData"); 
        }
        else if ("ShopBtn".Equals(btnStr))
        {

            playObj.SetActiveRecursively(false);
            gameOverObj.SetActiveRecursively(false);
            // Range(0, 10) yields 0..9, so each store screen is picked half the time.
            if (Random.Range(0, 10) >= 5)
            {
                
                Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESWITCHWEAPONS); 
            }
            else
            {
                
                Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESETTING); 
            }
        }
        else if ("ShareBtn".Equals(btnStr))
        {
             U3dCallAndroid.ShareOther();
        }
        else if ("RateBtn".Equals(btnStr))
        {
            U3dCallAndroid.rateGame();
        }
        else if ("ProGameBtn".Equals(btnStr))
        {
            U3dCallAndroid.DownloadProGame();
        }

    }
}
