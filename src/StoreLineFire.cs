/*
 * Controls the store screen with its coins, settings and weapon panels, and starts a match.
 * ShowStore sets GameData.gameState and toggles the four panels; any other state closes them all.
 * ResponseStoreBtn first handles the buttons that change screen, then handles the rest according
 * to the current state. Starting play builds the map and sets GAMEPLAY, then broadcasts ShowPlay,
 * startGame and updatePlayData, in that order.
 */
using UnityEngine;

public class StoreLineFire : MonoBehaviour {

    public GameObject storeObj;
    public GameObject weaponObj;
    public GameObject settingObj;

    public GameObject shopObj;


    public GameObject iabObj;



    public UILabel intelligent;
    public UILabel gCount;

    public UISlider sensitivity;
    public UILabel sensitivityLabel;
    public UISlider intelligentUISlider;


    public Light dLight;
    public Material map1Skybox;

    public GameObject[] maps;

    // Use this for initialization
    void Start()
    {
        Messenger<GameState>.AddListener("ShowStore", ShowStore);
        Messenger<string>.AddListener("ResponseStoreBtn", ResponseStoreBtn);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowStore(GameState gameState)
    {
        // Each call asks listeners to refresh store values before the panels change.
        Messenger.Broadcast("updateStoreData");
        switch(gameState)
        {
            case GameState.GAMESHOP:
                GameData.gameState = GameState.GAMESHOP;
                storeObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(true);
                break;

            case GameState.GAMESETTING:
                GameData.gameState = GameState.GAMESETTING;
                storeObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(true);
                shopObj.SetActiveRecursively(false);
                intelligent.text = "Terrorist Intelligent:" + GameData.terroristsIntelligent;
                gCount.text =  string.Empty + GameData.gCount_CustomMode;
                // Reverse of OnSensitivity: subtracts the 0.03 offset and rounds to hundredths, so
                // 0.53 gives a slider value of 0.5.
                sensitivity.sliderValue =Mathf.RoundToInt((GameData.sensitivityValue - 0.03f)*100) *0.01f;
                // Reverse of OnIntelligent: a value of 51 gives a slider value of 0.5.
                intelligentUISlider.sliderValue = (int)(GameData.terroristsIntelligent - 1f)*0.01f;
                break;

            case GameState.GAMESWITCHWEAPONS:
                    GameData.gameState = GameState.GAMESWITCHWEAPONS;
                    storeObj.SetActiveRecursively(true);
                    weaponObj.SetActiveRecursively(true);
                    settingObj.SetActiveRecursively(false);
                    shopObj.SetActiveRecursively(false);
                    // Refreshes the weapon list and the selected weapon once the panel is active.
                    Messenger.Broadcast("ShowWeapons"); 
                    Messenger.Broadcast("ShowWeapon"); 
                break;
            // Any other state, such as GAMEPLAY or GAMEMENU, closes every panel and leaves
            // gameState as the caller set it.
            default:
                 storeObj.SetActiveRecursively(false);
                    weaponObj.SetActiveRecursively(false);
                    settingObj.SetActiveRecursively(false);
                    shopObj.SetActiveRecursively(false);
                break;
        }
    }

    public void ResponseStoreBtn(string btnname)
    {

        Messenger.Broadcast("updateStoreData"); 

            // Screen-changing buttons return at once; other buttons fall through to the state
            // switch.
            if ("CoinsBtn".Equals(btnname))
            {
                ShowStore(GameState.GAMESHOP);
                return;
            }
            else if ("SettingsBtn".Equals(btnname))
            {
                ShowStore(GameState.GAMESETTING);
                return;
            }
            else if ("WeaponsBtn".Equals(btnname))
            {
                ShowStore(GameState.GAMESWITCHWEAPONS);
                return;
            }
            else if ("PlayBtn".Equals(btnname))
            {
                // curMapPos is set, and the one-based curMap becomes a zero-based index into maps.
                mapToMapPos();
                CreateMap(GameData.curMap -1);
                GameData.gameState = GameState.GAMEPLAY;

                // GAMEPLAY reaches the default case, which closes all the store panels.
                ShowStore(GameState.GAMEPLAY); 

                Messenger.Broadcast("ShowPlay");
                Messenger.Broadcast("startGame");
                Messenger.Broadcast("updatePlayData");
                return;
            }
            else if ("BackBtn".Equals(btnname))
            {
                ShowStore(GameState.GAMEMENU);
                Messenger.Broadcast("ShowMenu"); 
                // Range(0, 12) yields 0..11, so each of the two ad calls runs half the time.
                int st = Random.Range(0, 12);
                if (st <= 5)
                    U3dCallAndroid.showChartboostAds();
                else
                    U3dCallAndroid.ShowMetaps();
                return;
            }
            else if ("ProGameBtn".Equals(btnname))
            {
                U3dCallAndroid.DownloadProGame();
            }

        // ProGameBtn also reaches this switch but matches no button in it.
        switch (GameData.gameState)
        {

            case GameState.GAMESHOP:

                if ("FreeCoinsBtnShop".Equals(btnname))
                {
                    // bFreeVersion picks between two different calls for the same button.
                    if(U3dCallAndroid.bFreeVersion)
                    { 
                        U3dCallAndroid.showTapjoy();
                    }
                    else
                    {
                        U3dCallAndroid.OpenPay();
                    }
                    
                }
                else if ("PayCoinsBtnShop".Equals(btnname))
                {
                    U3dCallAndroid.OpenPay();
                }

                else if ("MoreBtnShop".Equals(btnname))
                {
                    U3dCallAndroid.showAllAds();
                }
	            break;

            case GameState.GAMESETTING:

                if("TAdd".Equals(btnname))
                {
                    // The count stays within 2..100 and stops at either limit.
                    if(GameData.gCount_CustomMode >= 100)
                    {
                        return;
                    }
                    // The += updates the field first, so saveGCount receives the new count.
                    GameData.saveGCount(GameData.gCount_CustomMode +=1);
                    gCount.text = string.Empty + GameData.gCount_CustomMode;

                }
                else if("TReduce".Equals(btnname))
                {
                     if(GameData.gCount_CustomMode <= 2)
                    {
                        return;
                    }
                    GameData.saveGCount(GameData.gCount_CustomMode -= 1);
                    gCount.text = string.Empty + GameData.gCount_CustomMode;

                }


                break;
        }
    }

    /// <summary>
    /// Destroys every object tagged MAP and then instantiates maps[index]. The same light intensity
    /// and skybox are set for every map. index must be a valid position in maps.
    /// </summary>
    private void CreateMap(int index)
    {
        GameObject[] oldMaps = GameObject.FindGameObjectsWithTag("MAP");

        foreach (GameObject g in oldMaps)
        {
            Object.DestroyObject(g.gameObject);
        }

        Object.Instantiate(maps[index]);
        dLight.intensity = 0.3f;
        RenderSettings.skybox = map1Skybox;
    }


    public void OnSensitivity()
    {
        // Truncates the slider to hundredths and adds 0.03, e.g. 0.507 gives 0.53; the 0.001 keeps a
        // float just under a whole hundredth, such as 0.15 * 100, from losing a step.
        GameData.sensitivityValue = 0.03f + (int)(sensitivity.sliderValue*100 + 0.001f)*0.01f ;
        sensitivityLabel.text = "Adjust Sensitivity:" + GameData.sensitivityValue;
    }

    public void OnIntelligent()
    { 
        // The 0..1 slider maps to whole values 1..101, so 0.5 gives 51; the 0.001 guards against
        // the same float rounding as in OnSensitivity.
        GameData.terroristsIntelligent =  1f + (int)(intelligentUISlider.sliderValue * 100 + 0.001f);
        intelligent.text = "Terrorist Intelligent:"+ GameData.terroristsIntelligent;
    }

    /// <summary>
    /// Same curMap-to-curMapPos table as the menu's; numbers outside 1..6 leave curMapPos
    /// unchanged.
    /// </summary>
    public void mapToMapPos()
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
