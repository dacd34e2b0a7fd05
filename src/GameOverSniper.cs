/*
 * Shows the end-of-round panel when "showGameOver" is broadcast, as LevelSniper.makeGangstersLevel
 * does with true, and handles that panel's buttons. showGameOver saves ammo, sets the GAMEOVER
 * state, fills the labels, asks for a rating on early game overs and shows ads 1.5 seconds later.
 * ResponseGameOverBtn restarts on the same map, opens a random store page or shares.
 */
using UnityEngine;

public class GameOverSniper : MonoBehaviour {

    public GameObject gameOverObj;
    public UILabel kills;//击杀数量
    public UILabel headShots;//爆头数量
    public UILabel result;//游戏结果

    public GameObject playObj;

	void Start () 
    {
        // Besides the panel's own buttons, MenuSniperNew sends "ShopBtn" here when the back key is
        // pressed in the GAMEOVER state.
        Messenger<string>.AddListener("ResponseGameOverBtn", ResponseGameOverBtn);//监听游戏结束按钮
        Messenger<bool>.AddListener("showGameOver", showGameOver);//自定义广播触发事件

	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// GameOver界面触发事件
    /// </summary>
    /// <param name="bwin"></param>
    public void showGameOver(bool bwin)
    {
        GameData.saveGunBullets();//保存玩家数据
        // With GAMEOVER set, PlaySniperNew.Update stops its HUD work and the back key is routed to
        // ResponseGameOverBtn.
        GameData.gameState = GameState.GAMEOVER;//切换游戏状态机到gameover
        gameOverObj.SetActiveRecursively(true);//显示gameover界面
        kills.text = string.Empty + GameData.kills;//击杀数量
        headShots.text = string.Empty + GameData.headshots;
        if (bwin)
        {
            result.text = "YOU WIN!";//文本显示赢
            Messenger.Broadcast("PlayWin");//playcontroller监听广播，播放赢的音效
        }
        else
        {
            result.text = "YOU FAIL!";//文本显示失败
            Messenger.Broadcast("PlayFail");//playcontroller监听广播，播放失败的音效
        }

        // The count is raised before the prompt, so game overs with rateCount 0, 1 and 2 prompt,
        // and the fourth one sees 3 and skips it.
        if (GameData.rateCount < 3)//达到3次停止便捷调用的评分接口
        {

            GameData.saveRateCount(GameData.rateCount + 1);
            U3dCallAndroid.rateGame();//便捷调用的评分接口
        }
        // Invoke finds the method by name, so DelayShowAds must keep this exact name.
        Invoke("DelayShowAds", 1.5f);//间隔1.5秒后执行gameover自带的广告子函数
    }

    public void DelayShowAds()
    {
        U3dCallAndroid.showAllAds();//gameover自带的广告子函数
    }

    /// <summary>
    /// 监听游戏结束按钮
    /// </summary>
    /// <param name="btnStr"></param>
    public void ResponseGameOverBtn(string btnStr)
    {
        // Same broadcasts in the same order as StoreSniperNew's PlayBtn, but without CreateMap, so
        // the current map is kept.
        if ("RestartBtn".Equals(btnStr))
        {
            gameOverObj.SetActiveRecursively(false);//关闭gameover界面
            Messenger.Broadcast("ShowPlay");//timecenter中监听广播，显示play界面
            Messenger.Broadcast("startGame");//LevelsController中监听广播，开启游戏
            Messenger.Broadcast("updatePlayData");//PlayController中监听广播，更新界面数据
        }
        else if ("ShopBtn".Equals(btnStr))
        {
            playObj.SetActiveRecursively(false);//关闭play界面
            gameOverObj.SetActiveRecursively(false);//关闭gameover界面
            // Random.Range with ints excludes the maximum, so rz is 0 to 9 and the values 5 to 9
            // open the weapons page.
            int rz = Random.Range(0, 10);//缓存rz表示一个0~10的随机数值
            if (rz >= 5)
            {
                Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESWITCHWEAPONS);//游戏状态参数化，游戏状态置为武器选择界面
            }
            else
            {

                Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESETTING);//游戏状态参数化，游戏状态置为设置界面
            }
        }
        else if ("ShareBtn".Equals(btnStr))
        {
            U3dCallAndroid.ShareOther();//分享界面
        }
    }
}
