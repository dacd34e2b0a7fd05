/*
 * Runs the main menu and the Android back key. Start hides every panel in guiObjs and then shows
 * the menu, and the menu buttons hand off to StoreSniperNew by broadcasting "ShowStore" with the
 * page to open. Update turns the back key into the back button of whatever screen
 * GameData.gameState names, so each screen's own handler does the work. ShowMenu is reached from
 * the store's and the play screen's back paths and restores the GAMEMENU state.
 */
using UnityEngine;

public class MenuSniperNew : MonoBehaviour {

    public GameObject menuObj;
    public GameObject[] guiObjs;

    private float switchBannerAdsTime;//广告轮换时间
    private bool bShowAdmob = true;//首款广告发布商

	// Use this for initialization
    void Start()
    {
        Messenger<string>.AddListener("MenuBtnResponse", MenuBtnResponse);//响应菜单界面按钮的监听广播
        Messenger.AddListener("ShowMenu", ShowMenu);//响应菜单界面的监听广播

        // The menu is activated after this loop, so it ends up visible even if menuObj is one of
        // guiObjs.
        foreach (GameObject obj in guiObjs)
        {
            obj.SetActiveRecursively(false);//取消所有的界面
        }
        menuObj.SetActiveRecursively(true);//显示菜单界面


    }


    // Update is called once per frame
    void Update()
    {
        // On Android, Unity reports the system back button as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))//安卓返回键
        {
            switch (GameData.gameState)//考虑到安卓系统返回键返回到引擎中还需处理一些游戏状态
            {
                case GameState.GAMEPLAY:
                    // Leaves the round: PlaySniperNew saves ammo, removes the enemies and returns
                    // to the menu.
                    Messenger<string>.Broadcast("ResponsePlayBtn", "BackBtn");//游戏状态为"play"时，发送"BackBtn",广播到PlayController
                    break;
                case GameState.GAMEMENU:
                    Messenger<string>.Broadcast("MenuBtnResponse", "ExitBtn");//游戏状态为"menu"时，发送"ExitBtn"
                    break;
                case GameState.GAMESWITCHWEAPONS:
                case GameState.GAMESETTING:
                case GameState.GAMESHOP:
                case GameState.GAMESTORE:
                case GameState.GAMEMAP:
                    {
                        // All store pages share one back handler in StoreSniperNew, which closes
                        // the store and shows the menu.
                        Messenger<string>.Broadcast("ResponseStoreBtn", "BackBtn");//游戏状态为"选择界面"时，发送"BackBtn",广播到StoreController
                    }
                    break;
                case GameState.GAMEOVER:
                    // From the game-over panel, back opens a random store page instead of the
                    // menu.
                    Messenger<string>.Broadcast("ResponseGameOverBtn", "ShopBtn");
                    break;
            }
        }
    }

    public void MenuBtnResponse(string btnname)
    {
        if ("PlayBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);//取消menu界面
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMEMAP);//游戏状态参数传入gamemap，切换到地图界面
        }

        if ("ShopBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);//游戏状态参数传入gameshop，切换到礼包界面

        }
        if ("SettingBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESETTING);
        }
        if ("ShareBtn".Equals(btnname))
        {
            U3dCallAndroid.ShareOther();//分享

        }
        if ("RateBtn".Equals(btnname))
        {
            U3dCallAndroid.rateGame();//评分结构

        }
        if ("ExitBtn".Equals(btnname))
        {

        }
    }

    public void ShowMenu()
    {
        GameData.gameState = GameState.GAMEMENU;//游戏状态设置为menu
        menuObj.SetActiveRecursively(true);//切换到menu界面
    }
}
