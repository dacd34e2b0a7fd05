/*
 * Runs the pre-game pages (map choice, coin shop, settings and weapons) as panels under storeObj.
 * ShowStore opens one page and records it in GameData.gameState. ResponseStoreBtn first handles
 * the navigation buttons and then uses that state to decide which page-specific buttons apply.
 * "PlayBtn" builds the chosen map and starts a round through broadcasts, while "BackBtn" closes
 * the store and shows the menu and an interstitial ad. The slider callbacks write sensitivity and
 * enemy intelligence into GameData, and PlaySniperNew.ShowPlay saves them when the round begins.
 */
using UnityEngine;

public class StoreSniperNew : MonoBehaviour {


    public GameObject storeObj;

    public GameObject levelObj;
    public GameObject weaponObj;
    public GameObject settingObj;
    public GameObject shopObj;
    public GameObject iabObj;

    public GameObject mapSelected;//地图选择
    public UISlider sensitivity;
    public UILabel sensitivityLabel;
    public UISlider intelligentUISlider;
    public Light dLight;
    public UILabel intelligent;
    public UILabel needCoins;
    public UILabel gCount;


    public Material map1Skybox;

    public UILabel coins;




    public UISlicedSprite[] mapss;

    public GameObject[] maps;
	void Start () {
        Messenger<GameState>.AddListener("ShowStore", ShowStore);
        Messenger<string>.AddListener("ResponseStoreBtn", ResponseStoreBtn);

        // curMap counts from 1 and mapss from 0, so curMap 2 puts the marker on mapss[1].
        MapSelected(GameData.curMap - 1);//地图选择
	}
	
	
	void Update () {
	
	}


    /// <summary>
    /// 商店相关
    /// </summary>
    /// <param name="gameState"></param>
    public void ShowStore(GameState gameState)
    {
        // Each page case sets the state and shows only its own panel; any other state, such as
        // GAMEPLAY or GAMEMENU, falls to default, which hides all panels and leaves gameState to
        // the caller.
        switch (gameState)
        {
            case GameState.GAMEMAP://显示地图选择界面
                GameData.gameState = GameState.GAMEMAP;
                storeObj.SetActiveRecursively(true);
                levelObj.SetActiveRecursively(true);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                break;
            case GameState.GAMESHOP://显示礼包界面
                GameData.gameState = GameState.GAMESHOP;
                storeObj.SetActiveRecursively(true);
                levelObj.SetActiveRecursively(false);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(true);
                // The in-app purchase panel shows only when bCh is set and OpenPay2 returns true.
                if (GameData.bCh)
                {
                    if (U3dCallAndroid.OpenPay2())//是否默认引入了支付控件
                        iabObj.SetActiveRecursively(true);
                    else
                        iabObj.SetActiveRecursively(false);
                }
                else
                    iabObj.SetActiveRecursively(false);
                break;
            case GameState.GAMESETTING://显示设置界面
                GameData.gameState = GameState.GAMESETTING;
                storeObj.SetActiveRecursively(true);
                levelObj.SetActiveRecursively(false);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(true);
                shopObj.SetActiveRecursively(false);
                // These labels are filled on opening because, elsewhere, only the settings buttons
                // and OnIntelligent update them.
                intelligent.text = "Terrorist Intelligent:" + GameData.terroristsIntelligent;//恐怖份子智慧值
                gCount.text = string.Empty + GameData.gCount_CustomMode;
                break;

            case GameState.GAMESWITCHWEAPONS:
                GameData.gameState = GameState.GAMESWITCHWEAPONS;
                storeObj.SetActiveRecursively(true);
                levelObj.SetActiveRecursively(false);
                weaponObj.SetActiveRecursively(true);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                Messenger.Broadcast("ShowWeapons");//发送广播"ShowWeapons",武器界面显示相关函数
                Messenger.Broadcast("ShowWeapon");//发送广播"ShowWeapon"，武器菜单显示相关函数

                break;

            default:
                storeObj.SetActiveRecursively(false);
                levelObj.SetActiveRecursively(false);
                weaponObj.SetActiveRecursively(false);
                settingObj.SetActiveRecursively(false);
                shopObj.SetActiveRecursively(false);
                break;
        }
    }
    public void ResponseStoreBtn(string btnname)
    {
        //进入地图
        if ("LlBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMEMAP);//显示地图选择界面
        }

        //进入礼包
        else if ("CoinsBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESHOP);//显示礼包界面
        }

        //进入设置界面
        else if ("SettingsBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESETTING);
            // Inverse of OnSensitivity: 0.48 gives RoundToInt(45.0) = 45 and slider 0.45, and the
            // rounding absorbs float error; intelligence 51 gives slider 0.5.
            sensitivity.sliderValue = Mathf.RoundToInt((GameData.sensitivityValue - 0.03f) * 100) * 0.01f;//灵敏度赋值
            intelligentUISlider.sliderValue = (int)(GameData.terroristsIntelligent - 1) * 0.01f;//恐怖份子智慧赋值
        }

        //进入武器界面
        else if ("WeaponsBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMESWITCHWEAPONS);
        }


        //进入游戏
        else if ("PlayBtn".Equals(btnname))
        {
            // The map is built before "startGame" is broadcast, so the new map is already
            // instantiated when the round starts.
            CreateMap(GameData.curMap - 1);//根据当前地图加载相应的地图Prefab
            GameData.gameState = GameState.GAMEPLAY;//游戏状态转换为"play界面"
            // GAMEPLAY has no case and falls to default, which closes every panel; the state is
            // set on the previous line because default does not set it.
            ShowStore(GameState.GAMEPLAY);//关闭商店界面
            Messenger.Broadcast("ShowPlay");//发送广播"ShowPlay",play界面显示相关代码
            Messenger.Broadcast("startGame");//发送广播"startGame",开始游戏
            Messenger.Broadcast("updatePlayData");//发送广播"updatePlayData",更新玩家数据
        }

        //返回菜单界面
        else if ("BackBtn".Equals(btnname))
        {
            ShowStore(GameState.GAMEMENU);//关闭商店界面
            Messenger.Broadcast("ShowMenu");//发送广播"ShowMenu",菜单界面显示相关代码
            // Integer Random.Range excludes 10, so 5 to 9 choose the AdMob interstitial and 0 to 4
            // Chartboost, an even split.
            int rz = UnityEngine.Random.Range(0, 10);//缓存rz表示一个0~10的随机数值
            if (rz >= 5)
            {
                Debug.Log("ShowAdMobInterstitial");
                U3dCallAndroid.ShowAdMobInterstitial();
            }
            else
            {
                Debug.Log("showChartboostAds");
                U3dCallAndroid.showChartboostAds();
            }

        }





        // Runs after every button, navigation ones included, using a state that may have just
        // changed; a page's buttons act only while that page is the recorded state.
        switch (GameData.gameState)//切换游戏状态
        {
            case GameState.GAMEMAP://地图选择界面
                if ("Map1Btn".Equals(btnname))
                {
                    // Only the stored map and the marker change here; the map itself is built on
                    // PlayBtn.
                    GameData.curMap = 1;
                    MapSelected(0);
                }
                else if ("Map2Btn".Equals(btnname))
                {
                    GameData.curMap = 2;
                    MapSelected(1);
                }
                else if ("Map3Btn".Equals(btnname))
                {
                    GameData.curMap = 3;
                    MapSelected(2);
                }



                break;
            case GameState.GAMESHOP://礼包界面
                if ("FreeCoinsBtn".Equals(btnname))
                {
                    U3dCallAndroid.showTapjoy();//免费币
                }
                else if ("PayCoinsBtn".Equals(btnname))
                {
                    U3dCallAndroid.OpenPay();//充值币
                }
                break;
            case GameState.GAMESETTING://设置界面
                if ("TAdd".Equals(btnname))
                {
                    // The count stays between 2 and 100, and at a limit the return skips both the
                    // save and the label; the prefix increment saves the new value, e.g. 10 saves
                    // 11.
                    if (GameData.gCount_CustomMode >= 100)
                        return;
                    GameData.saveGCount(++GameData.gCount_CustomMode);//玩家每局手榴弹数相加
                    gCount.text = string.Empty + GameData.gCount_CustomMode;//设置界面相应文本改变
                }
                else if ("TReduce".Equals(btnname))
                {
                    if (GameData.gCount_CustomMode <= 2)
                        return;
                    GameData.saveGCount(--GameData.gCount_CustomMode);//玩家每局手榴弹数相减
                    gCount.text = string.Empty + GameData.gCount_CustomMode;//设置界面相应文本改变
                }

                break;
        }


    }

    public void MapSelected(int i)
    {
        mapSelected.transform.position = mapss[i].gameObject.transform.position;
    }

    private void CreateMap(int index)
    {
        GameObject[] map = GameObject.FindGameObjectsWithTag("MAP");
        foreach (GameObject m in map)
        {
            // Unity destroys objects at the end of the frame, so the old map is still in the scene
            // for the rest of this frame.
            DestroyObject(m.gameObject);//创建地图之前删除之前游戏的地图
        }

        Instantiate(maps[index]);//实例化地图沙盒
        // Light intensity and skybox are the same whatever index is chosen.
        dLight.intensity = 0.3f;//设置灯光的强度
        RenderSettings.skybox = map1Skybox;
    }

    public void OnSensitivity()
    {

        // The slider is cut to hundredths and offset by 0.03, so 0.456 gives 0.48 and the range is
        // 0.03..1.03; the 0.001 keeps a float just under a whole hundredth from losing a step.
        GameData.sensitivityValue = 0.03f + (int)(sensitivity.sliderValue * 100 + 0.001f) * 0.01f;//返回灵敏度的值
        sensitivityLabel.text = "Adjust Sensitivity:" + GameData.sensitivityValue;
    }

    public void OnIntelligent()
    {

        // Slider 0 to 1 becomes 1 to 101, e.g. 0.5 gives 51.
        GameData.terroristsIntelligent = 1 + (int)(intelligentUISlider.sliderValue * 100 + 0.001f);//返回智慧值的值
        intelligent.text = "Terrorist Intelligent:" + GameData.terroristsIntelligent;
    }

}
