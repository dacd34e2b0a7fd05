/*
 * Drives the main menu and its paged map selector. Start registers MenuBtnResponse and ShowMenu on
 * the messenger, hides every entry of guiObjs and then opens the menu. Update turns the Escape key
 * into the button broadcast that matches GameData.gameState. MenuBtnResponse either hides the menu
 * and asks the store to open in a given state, or pages, buys and selects maps, keeping
 * GameData.curMap, curMapPos and the coin label in step. ShowMaps shows the current page's tiles
 * and reuses two lock overlays, one for the even-index tile and one for the odd-index tile.
 */
using UnityEngine;

public class MenuLineFire : MonoBehaviour {




    public GameObject menuObj;

    public GameObject[] guiObjs;



    /// <summary>
    /// ShowMaps indexes this array as curMapPage * pageCount + i, so it needs at least pages *
    /// pageCount entries, which is 6 with the defaults.
    /// </summary>
    public GameObject[] mapObjs;

    /// <summary>
    /// Zero-based page index; PreBtn and NextBtn wrap it within 0..pages-1.
    /// </summary>
    int curMapPage = 0;

    int pages = 3;

    int pageCount = 2;



    /// <summary>
    /// unlocks[0] and priceText[0] serve the even-index tile on a page, and [1] serves the odd one.
    /// </summary>
    public GameObject[] unlocks;

    public UILabel []priceText;

    public UILabel coins;
	// Use this for initialization
	void Start () {

        Messenger<string>.AddListener("MenuBtnResponse", MenuBtnResponse);

        Messenger.AddListener("ShowMenu", ShowMenu);

        // Every GUI root is hidden first so only the menu is visible at launch.
        foreach (GameObject uOBJ in guiObjs)
        {
            uOBJ.SetActiveRecursively(false);
        }
        menuObj.SetActiveRecursively(true); 
        ShowMenu();
	}


	

	// Update is called once per frame
	void Update () {
        // Escape sends the same broadcast as the current screen's own back or exit button, so the
        // handlers need no separate key logic.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch(GameData.gameState)
            {
                case GameState.GAMEPLAY:
                    Messenger<string>.Broadcast("ResponsePlayBtn", "BackBtn"); 
                    break;

                case GameState.GAMEMENU:
                    Messenger<string>.Broadcast("MenuBtnResponse", "ExitBtn"); 
                    break;

                case GameState.GAMESWITCHWEAPONS:
                case GameState.GAMESETTING:
                case GameState.GAMESHOP:
                case GameState.GAMESTORE:
                case GameState.GAMEMAP:
                    Messenger<string>.Broadcast("ResponseStoreBtn", "BackBtn"); 
                break;

                // In the game over state, Escape acts as the shop button, which sends the player
                // to a randomly chosen store screen.
                case GameState.GAMEOVER:
                    Messenger<string>.Broadcast("ResponseGameOverBtn", "ShopBtn"); 
                break;
            }
        }
	}



    public void MenuBtnResponse(string btnname)
    {
        if ("PlayBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESWITCHWEAPONS); 
        }
        else if ("CoinsBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESHOP); 
        }
        else if ("SettingBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESETTING); 
        }
        else if ("ShareBtn".Equals(btnname))
        {
            U3dCallAndroid.ShareOther();
        }
        else if ("RateBtn".Equals(btnname))
        {
            U3dCallAndroid.rateGame();
        }
        else if ("ExitBtn".Equals(btnname))
        {
         U3dCallAndroid.OpenExitDialog();

         // The integer Range excludes 16, giving 0..15; the ranges 0-3, 4-7, 8-11 and 12-15 pick
         // one of four ad calls, each with four values.
         int adr = Random.Range(0, 16);
         if (adr <= 3)
             U3dCallAndroid.ShowAdMobInterstitial();
         else if (adr > 3 && adr <= 7)
             U3dCallAndroid.ShowMetaps();
         else if (adr > 7 && adr <= 11)
             U3dCallAndroid.showChartboostAds();
         else
             U3dCallAndroid.ShowStartApp();
        }
        else if ("PreBtn".Equals(btnname))
        {
            curMapPage--;
            // Stepping back from page 0 wraps to the last page, which is page 2 when pages is 3.
            if (curMapPage == -1)
            {
                curMapPage = pages - 1;
            }

            ShowMaps();
        }
        else if ("NextBtn".Equals(btnname))
        {
            curMapPage++;
            if (curMapPage == pages)
            {
                curMapPage = 0;
            }
            ShowMaps();
        }
        else if ("ProGameBtn".Equals(btnname))
        {
            U3dCallAndroid.DownloadProGame();
        }
        else if (btnname.StartsWith("MapBtn"))
        {
            // The map number is the one-based suffix, so "MapBtn4" gives 4 and the arrays use
            // curMap - 1; a non-numeric suffix makes int.Parse throw.
            int curMap = int.Parse(btnname.Replace("MapBtn", string.Empty));
            if(GameData.mapBActivate[curMap - 1] == false)
            {
                // A locked map must be bought first; a Buy result of 0 returns early, so the
                // current selection stays unchanged.
                if(GameData.Buy("1",GameData.mapPrice[curMap - 1]) != 0)
                {
                    GameData.saveMapBActivate(curMap-1, true);
                    coins.text = string.Empty + GameData.coinCount;
                }
                else
                {
                    return;
                }
            }
            

            GameData.curMap = curMap;
            

            // curMapPos has to follow curMap; ShowMaps then redraws the highlight and lock
            // overlays.
            mapToMapPos();
            ShowMaps();

        }
        else if ("MoreBtn".Equals(btnname))
        {
            U3dCallAndroid.showAllAds();
        }
    }

    public void ShowMaps()
    {
        foreach (GameObject uOBJ in mapObjs)
        {
            uOBJ.SetActiveRecursively(false);
        }

        for(int i=0;i<pageCount;i++)
        {
            // On page 1 with two tiles per page, this yields indexes 2 and 3, which are maps 3 and
            // 4.
            int index = curMapPage * pageCount + i;
            mapObjs[index].SetActiveRecursively(true);

            UISlicedSprite uitsp = mapObjs[index].GetComponentInChildren<UISlicedSprite>();

            // curMap is one-based while index is zero-based, hence index + 1.
            if (GameData.curMap == (index + 1))
            {
                uitsp.color = Color.cyan;
            }
            else
            {
                uitsp.color = Color.white;
            }


            if(GameData.mapBActivate[index] == true)
            {
                // Pages start on even indexes because pageCount is 2, so an even index is always
                // the first slot.
                if( 0 ==(index % 2))
                {
                    unlocks[0].SetActiveRecursively(false);
                    priceText[0].gameObject.SetActiveRecursively(false);
                }
                else
                {
                    unlocks[1].SetActiveRecursively(false);
                    priceText[1].gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                if (0 == (index % 2))
                {
                    unlocks[0].SetActiveRecursively(true);
                    priceText[0].text = "$" + GameData.mapPrice[index];
                    priceText[0].gameObject.SetActiveRecursively(true);
                }
                else
                {
                    unlocks[1].SetActiveRecursively(true);

                    priceText[1].text = "$" + GameData.mapPrice[index];
                    priceText[1].gameObject.SetActiveRecursively(true);
                }
            }

        }
    }
    /// <summary>
    /// Setting GAMEMENU first makes Escape in Update take the exit path.
    /// </summary>
    public void ShowMenu()
    {
        GameData.gameState = GameState.GAMEMENU;
        menuObj.SetActiveRecursively(true);
        coins.text = string.Empty + GameData.coinCount;
        ShowMaps();
    }

  /// <summary>
  /// Fixed table from the chosen map number to curMapPos; numbers outside 1..6 leave curMapPos
  /// unchanged.
  /// </summary>
  public  void mapToMapPos()
    {
        switch (GameData.curMap)
        {
            case 1:
                GameData.curMapPos = 4;
                break;

            case 2:
                GameData.curMapPos = 6;
                break;

            case 3:
                GameData.curMapPos = 3;
                break;

            case 4:
                GameData.curMapPos = 5;
                break;

            case 5:
                GameData.curMapPos = 1;
                break;
            case 6:
                GameData.curMapPos = 2;
                break;

        }
    }

}
