/*
 * Runs the in-round HUD. ShowPlay is broadcast when a round starts or restarts; it sets the
 * GAMEPLAY state and opens the panel. updatePlayData copies ammo, kits, coins, life and enemies
 * left from GameData and Player into the labels. ResponsePlayBtn handles each HUD button: some
 * only raise static flags on Player, the weapon buttons broadcast "switchWeapon", and the reload,
 * kit and grenade buttons spend coins through ClickBuy when stock is out. Update swaps the zoom
 * slider with the switch and back buttons as Player.bSight changes, and it blinks the icon of any
 * item at zero.
 */
using UnityEngine;

public class PlaySniperNew : MonoBehaviour
{
    public GameObject playObj;

    public UISlider cameraFovS;//调整视野slider
    /// <summary>
    /// Slider value last applied to the camera; DoCameraFovS ignores moves smaller than 0.05 from
    /// it.
    /// </summary>
    float preCameraFovSV;//调整视野之前的value
    public GameObject backObj;//返回按钮
    public GameObject switchObj;
    public GameObject hideObj;//躲区
    public GameObject nohideObj;//暴露区
    public GameObject descObj;






    //play界面中UI相关
    public UILabel gunClip;//枪支信息
    public UILabel medicalCount;//医药包数
    public UILabel coinsCount;//金钱数
    public UISlider bloodValue;//血量条
    public UILabel bloodV;//血量值
    public UILabel gCount;//手榴弹数
    public UILabel killCount;//击杀数




    /// <summary>
    /// Null until a handler first needs it, then found by the "_Player" name and cached.
    /// </summary>
    Player playerScript;

    public UISlicedSprite medicalSS;
    public UISlicedSprite clipSS;
    public UISlicedSprite gSS;

    /// <summary>
    /// Time of the last blink toggle in SSColor; 0 means no blink has happened yet.
    /// </summary>
    private float timeS;
    /// <summary>
    /// Time of the last accepted weapon switch, used for the one-second limit.
    /// </summary>
    private float switchWTime;


 
    void Start()
    {

        Messenger.AddListener("ShowPlay", ShowPlay);
        Messenger.AddListener("updatePlayData", updatePlayData);
        Messenger<string>.AddListener("ResponsePlayBtn", ResponsePlayBtn);


        preCameraFovSV = cameraFovS.sliderValue;
        // Maps the slider's 0 to 1 linearly onto fovmin to fovmax, so 0.5 gives the midpoint.
        GameData.fov = cameraFovS.sliderValue * (GameData.fovmax - GameData.fovmin) + GameData.fovmin;
    }
    void Update()
    {

        // Outside a round the slider swap and the blinking freeze in their last state.
        if (GameData.gameState != GameState.GAMEPLAY)
            return;

        //选择镜头倍率
        if (Player.bSight && !cameraFovS.gameObject.active)
        {
            // Each of the two checks fires only when the sight state and the slider's visibility
            // disagree, so the activation calls run once per change, not every frame.
            cameraFovS.gameObject.SetActiveRecursively(true);
            switchObj.gameObject.SetActiveRecursively(false);
            backObj.gameObject.SetActiveRecursively(false);
        }
        if (!Player.bSight && cameraFovS.gameObject.active)
        {
            cameraFovS.gameObject.SetActiveRecursively(false);
            switchObj.gameObject.SetActiveRecursively(true);
            backObj.gameObject.SetActiveRecursively(true);
        }


        SSColor(medicalSS, GameData.medicalCount);//医疗包的提示颜色
        // Slot 13 is the one the grenade button switches to, so its stock drives the grenade icon;
        // other slots drive the clip icon.
        if (GameData.curSelectedGun == 13)
            SSColor(gSS, GameData.gunsBulletsClip[GameData.curSelectedGun]);//手榴弹的提示颜色
        else
            SSColor(clipSS, GameData.gunsBulletsClip[GameData.curSelectedGun]);//更换弹夹提示颜色

    }

    //数量为0时控件闪烁提示


    public void SSColor(UISlicedSprite ss, int count)
    {
        // At zero stock the colour flips between white and grey at most every 0.5 seconds, so a
        // full blink takes one second.
        if (count <= 0)
        {
            if (Time.time - timeS > 0.5f)
            {
                timeS = Time.time;
                if (ss.color == Color.white)
                    ss.color = Color.grey;
                else
                    ss.color = Color.white;
            }
        }
        else
        {
            // Once any blink has happened, a restocked icon is set back to white every frame,
            // which undoes a grey left over from blinking.
            if (timeS != 0)
                ss.color = Color.white;
        }
    }




    public void ResponsePlayBtn(string btnname)
    {
        //换弹夹
        if ("ReloadBtn".Equals(btnname))
        {
            // The button only raises a static flag on Player; no reload happens here.
            Player.bPressedReloadBtn = true;

        }


        //跳
        else if ("JumpBtn".Equals(btnname))
        {
            Player.bPressedJumpBtn = true;
        }


        //准星
        else if ("SlightBtn".Equals(btnname))
        {
            Player.bPressedSightBtn = true;

            //狙击枪
            if (GameData.curSelectedGun <= 2 && GameData.curSelectedGun >= 1)
            {
                //如果是点击了准星
                if (Player.bSight)
                {
                    if (!playerScript)
                        playerScript = GameObject.Find("_Player").GetComponent<Player>();
                    //如果蹲着
                    if (playerScript.bSquat)
                    {

                        // Crouched shows hideObj and standing shows nohideObj; leaving the sight
                        // hides both.
                        hideObj.SetActiveRecursively(true);
                        nohideObj.SetActiveRecursively(false);
                    }
                    else
                    {
                        //站着
                        hideObj.SetActiveRecursively(false);
                        nohideObj.SetActiveRecursively(true);

                    }
                }
                else//取消准星
                {

                    hideObj.SetActiveRecursively(false);
                    nohideObj.SetActiveRecursively(false);
                }
            }
        }

        //返回
        else if ("BackBtn".Equals(btnname))
        {
            // Ammo is saved before the enemies are removed and the panel is closed.
            GameData.saveGunBullets();

            //清除GangstersDeath标签
            GameObject[] deathObjs = GameObject.FindGameObjectsWithTag("GangstersDeath");
            // Both dead and live enemies are removed, so none stay in the scene behind the menu.
            foreach (GameObject g in deathObjs)
            {
              
                Destroy(g.gameObject);
            }

            //清除Gangsters标签


            GameObject[] gangsterObjs = GameObject.FindGameObjectsWithTag("Gangsters");
            foreach (GameObject g in gangsterObjs)
            {
               
                Destroy(g.gameObject);
            }
            GameData.saveGunBullets();
            playObj.SetActiveRecursively(false);//取消play界面
            // MenuSniperNew.ShowMenu sets the GAMEMENU state, so later back presses are handled as
            // menu exits.
            Messenger.Broadcast("ShowMenu");//发送广播到menu界面，切换到menu界面
            U3dCallAndroid.showAllAds();

        }

        //隐藏
        else if ("HideBtn".Equals(btnname))
        {
            // HideBtn shows the no-hide panel and calls DoNoHide; ShootBtn below does the reverse.
            hideObj.SetActiveRecursively(false);
            nohideObj.SetActiveRecursively(true);

            if (!playerScript)
                playerScript = GameObject.Find("_Player").GetComponent<Player>();
            if (playerScript)
                playerScript.DoNoHide();
        }

        //射击
        else if ("ShootBtn".Equals(btnname))
        {
            hideObj.SetActiveRecursively(true);
            nohideObj.SetActiveRecursively(false);

            if (!playerScript)
                playerScript = GameObject.Find("_Player").GetComponent<Player>();
            if (playerScript)
                playerScript.DoHide();

        }

        //切换武器
        else if ("SwitchBtn".Equals(btnname))
        {
            // Presses within one second of the last accepted switch, or while Player.bGameOver is
            // set, are dropped; after a switch at 10.0 s, a press at 10.6 s is ignored and one at
            // 11.1 s is taken.
            if ((Time.time - switchWTime > 1.0f) && Player.bGameOver == false)
            {
                switchWTime = Time.time;
                hideObj.SetActiveRecursively(false);
                nohideObj.SetActiveRecursively(true);

                //如果是狙击枪
                if (GameData.curSelectedGun <= 2 && GameData.curSelectedGun >= 1)
                {
                    // The next weapon follows the current index: 1 and 2 go to 14, 0 and 3 to 12
                    // go to curSelectedAwp, 14 goes to 13, and any other index goes to
                    // curSelectedJiQiang; from gun 1, successive presses give 14, 13, then
                    // curSelectedJiQiang.
                    Messenger<int>.Broadcast("switchWeapon", 14);
                }


                else if (GameData.curSelectedGun == 0 || (GameData.curSelectedGun >= 3 && GameData.curSelectedGun <= 12))
                {
                    Messenger<int>.Broadcast("switchWeapon", GameData.curSelectedAwp);
                }
                else if (GameData.curSelectedGun == 14)
                {
                    Messenger<int>.Broadcast("switchWeapon", 13);
                }
                else//手榴弹
                {
                    Messenger<int>.Broadcast("switchWeapon", GameData.curSelectedJiQiang);
                }
                updatePlayData();//更新界面数据
            }
        }

        //换弹夹
        else if ("ClipBtn".Equals(btnname))
        {
            int buyCount = 5;
            int price = GameData.gunsBulletsPrice[GameData.curSelectedGun];
            // Asks for five clips at the current gun's price; ClickBuy may return fewer, or 0,
            // which leaves stock and labels untouched.
            int clip1 = ClickBuy(buyCount, price);
            if (clip1 != 0)
            {
                GameData.saveGunBulletsClip(GameData.curSelectedGun, GameData.gunsBulletsClip[GameData.curSelectedGun] + clip1);
                updatePlayData();//更新界面数据
            }
        }

        //药品
        else if ("MedicalBtn".Equals(btnname))
        {
            if (GameData.medicalCount > 0)
            {
                // At full life the kit is kept and the method returns before the label refresh.
                if (Player.lifeValue >= 100)
                    return;
                Messenger.Broadcast("DrinkMedkitSound");//发送噶药音效广播
                Player.lifeValue += 40;//生命值增加
                // Adds 40 and caps the result at 100: life 75 becomes 115 and then 100.
                if (Player.lifeValue > 100)//生命值最大100
                    Player.lifeValue = 100;
                // The prefix decrement lowers the count before it is saved, so 3 kits are saved as
                // 2.
                GameData.saveMedical(--GameData.medicalCount);
            }
            else
            {
                int buyCount = 5;
                int price = GameData.medicalPrice;
                // With no kits left, the same button buys up to five at medicalPrice.
                int medicalC = ClickBuy(buyCount, price);
                if (medicalC != 0)
                    GameData.saveMedical(GameData.medicalCount + medicalC);
            }
            updatePlayData();//更新界面数据
        }

        //手雷
        else if ("GenageBtn".Equals(btnname))
        {
            if (GameData.curSelectedGun != 13)
            {
                // The first press only selects slot 13; a press while already on it buys one more
                // grenade clip.
                Messenger<int>.Broadcast("switchWeapon", 13);//发送切换武器的广播
            }
            else
            {
                int buyCount = 1;
                int price = GameData.gunsBulletsPrice[13];
                int gc = ClickBuy(buyCount, price);
                if (gc != 0)
                {
                    GameData.saveGunBulletsClip(13, GameData.gunsBulletsClip[13] + gc);
                    updatePlayData();//更新界面数据
                }
            }
        }
    }

    //更新界面数据
    public void updatePlayData()
    {

        if (GameData.curSelectedGun == 13)//当前枪支是手榴弹
        {


            // Slot 13 shows 0 here; its real stock is shown in the gCount label.
            gunClip.text = string.Empty + 0;//弹药为空
        }
        else
        {
            //显示枪支弹药
            gunClip.text = string.Empty + GameData.gunBullets[GameData.curSelectedGun] + "/" + GameData.gunsBulletsClip[GameData.curSelectedGun];
        }
        medicalCount.text = string.Empty + GameData.medicalCount;//显示医药包数

        coinsCount.text = string.Empty + GameData.coinCount;//显示金钱数
        // Life from 0 to 100 scales to the slider's 0 to 1, e.g. 65 gives 0.65.
        bloodValue.sliderValue = Player.lifeValue * 0.01f;//显示血量条数
        bloodV.text = string.Empty + Player.lifeValue + "/100";//显示血量值
        // Grenades left are whole clips times the per-clip count plus loose rounds, e.g. 2 clips
        // of 3 plus 1 gives 7.
        gCount.text = string.Empty + (GameData.gunsBulletsClip[13] * GameData.gunsBulletsPerClip[13] + GameData.gunBullets[13]);//显示手榴弹数量


        // Shows enemies left, not kills: gCount_CustomMode 10 with 4 killed shows 6.
        killCount.text = string.Empty + (GameData.gCount_CustomMode - GameData.gCountKilled_DefaultMode);//显示击杀数

    }

    //显示play界面
    public void ShowPlay()
    {
        // The store's sliders change these values only in memory, so they are saved here when a
        // round begins.
        GameData.saveSensitivityValue(GameData.sensitivityValue);//保存灵敏度
        GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);//保存智慧值

        GameData.gameState = GameState.GAMEPLAY;//游戏状态切换到playscene
        playObj.SetActiveRecursively(true);//显示play界面
        hideObj.SetActiveRecursively(false);//隐藏界面设置为false
        nohideObj.SetActiveRecursively(true);//不隐藏界面设置为true

        // descCount values 0, 1 and 2 show the tip and raise the count, so the tip appears in
        // three rounds; Invoke finds HideDescObj by name.
        if (GameData.descCount <= 2)//如果玩家游戏局数小于等于2次
        {
            GameData.saveDescCount(GameData.descCount + 1);//赋值玩家局数
            descObj.SetActiveRecursively(true);//显示教程
            Invoke("HideDescObj", 6f);//6s后隐藏字段
        }
        else
            descObj.SetActiveRecursively(false);//不显示教程




    }

    public void DoCameraFovS()
    {
        // Applies only once the slider has moved 0.05 from the last applied value; the FOV is the
        // value times 37 plus fovmin, so 0.5 gives fovmin plus 18.5.
        if (Mathf.Abs(preCameraFovSV - cameraFovS.sliderValue) >= 0.05f)
        {
            GameData.fov = cameraFovS.sliderValue * 37f + GameData.fovmin;
            preCameraFovSV = cameraFovS.sliderValue;
            Camera.mainCamera.fov = GameData.fov;
        }
    }


    /// <summary>
    /// 购买相关
    /// </summary>
    /// <param name="count"></param>
    /// <param name="price"></param>
    /// <returns></returns>
    public int ClickBuy(int count, int price)
    {
        int totalPrice = count * price;//计算总价格
        // Makes the full purchase if coins cover count times price; otherwise buys as many as
        // whole coins allow.
        if (GameData.coinCount >= totalPrice)//如果钱超过总价格
        {
            GameData.saveCoinCount(GameData.coinCount - totalPrice);//购物后钱数更新
            Messenger<string>.Broadcast("showKillEnemyMsg", "+" + count + "/-" + totalPrice + " coins");//发送提示信息
            return count;
        }
        else
        {
            //钱不够购买总价格，则购买数量变小
            int m = GameData.coinCount / price;
            if (m > 0)
            {
                //>0购买更新
                GameData.saveCoinCount(GameData.coinCount - m * price);
                Messenger<string>.Broadcast("showKillEnemyMsg", "+" + m + "/-" + m * price + " coins");


                return m;
            }
            else
            {
                //显示提示信息，无法购买
                Messenger<string>.Broadcast("showMsg", GameData.noCoins + "Price:" + price);
                // Returns 0 when not even one is affordable, and the callers then change nothing.
                return 0;
            }
        }
    }

    public void HideDescObj()//隐藏play界面的游戏提示字段
    {
        descObj.SetActiveRecursively(false);
    }
}
