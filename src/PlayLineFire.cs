/*
 * Runs the in-game HUD: ammo, medkit, coin, health and kill labels, the zoom slider, the cover
 * buttons and the weapon icon. It listens for "ShowPlay", "updatePlayData" and "ResponsePlayBtn".
 * Update works only in GAMEPLAY: it swaps the zoom slider with the switch and back buttons as
 * Player.bSight changes, and it blinks the medkit and ammo icons when they are empty. Button
 * handlers write Player's static flags and life, or spend coins through ClickBuy and save the
 * counts via GameData, and then updatePlayData redraws the labels.
 */
using UnityEngine;

public class PlayLineFire : MonoBehaviour {

    public GameObject playObj;
    public UISlider cameraFovS;
    /// <summary>
    /// Slider value last applied to the camera; DoCameraFovS measures movement against it.
    /// </summary>
    float preCameraFovSV = 0;

    public GameObject backObj;
    public GameObject switchObj;


    public GameObject hideObj;
    public GameObject nohideObj;

    public UILabel gunClip;
    public UILabel medicalCount;
    public UILabel coinsCount;
    public UISlider bloodValue;

    public UILabel gCount;

    public UILabel killCount;

    Player playerScript;

    public UISlicedSprite medicalSS;
    public UISlicedSprite clipSS;
    public UISlicedSprite gSS;
    /// <summary>
    /// Time of the last blink toggle in SSColor; it stays 0 until the first blink.
    /// </summary>
    float timeS;

    /// <summary>
    /// Time of the last accepted weapon switch.
    /// </summary>
    float switchWTime;


	// Use this for initialization
	void Start () {
        Messenger.AddListener("ShowPlay", ShowPlay); 
        Messenger.AddListener("updatePlayData", updatePlayData); 

        Messenger<string>.AddListener("ResponsePlayBtn", ResponsePlayBtn);

        preCameraFovSV = cameraFovS.sliderValue;

        // Maps the 0..1 slider linearly onto fovmin..fovmax, so 0.5 lands at the midpoint.
        GameData.fov = cameraFovS.sliderValue * (GameData.fovmax - GameData.fovmin) + GameData.fovmin;
	}
	
	// Update is called once per frame
	void Update () {
        if (GameData.gameState != GameState.GAMEPLAY)
            return;
        if (Player.bSight)
        {
            // The swap happens only when the active flag disagrees, which avoids calling
            // SetActiveRecursively every frame.
            if (cameraFovS.gameObject.active == false)
            {
                cameraFovS.gameObject.SetActiveRecursively(true);
                switchObj.gameObject.SetActiveRecursively(false);

                backObj.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            if (cameraFovS.gameObject.active == true)
            {
                cameraFovS.gameObject.SetActiveRecursively(false);
                switchObj.gameObject.SetActiveRecursively(true);

                backObj.gameObject.SetActiveRecursively(true);
            }
        }



        SSColor(medicalSS, GameData.medicalCount);

        // Weapon 13 uses the gSS icon; every other weapon uses the clip icon.
        if (GameData.curSelectedGun == 13)
        {
            SSColor(gSS, GameData.gunsBulletsClip[GameData.curSelectedGun]);
        }
        else
        {
            SSColor(clipSS,GameData.gunsBulletsClip[GameData.curSelectedGun]);
        }

       
	}

   /// <summary>
   /// While count is 0 or less, the sprite flips between white and red every half second. timeS is
   /// one shared field, so all icons blink on a common clock. A positive count resets the sprite to
   /// white, but only once timeS has been set by a blink.
   /// </summary>
   public void  SSColor(UISlicedSprite ss,int count)
    {
        if(count <= 0)
        {
            if (Time.time - timeS > 0.5f)
            {
                timeS = Time.time;
                // Any color other than white, including the red set here, flips back to white.
                if (ss.color == Color.white)
                {
                    ss.color = Color.red;
                }
                else
                {
                    ss.color = Color.white;
                }

            }
        }
        else
        {
           
            if (timeS != 0)
            {
                ss.color = Color.white;
            }
        }

      
    }

    public void ResponsePlayBtn(string btnname)
    {

        if ("ReloadBtn".Equals(btnname))
        {

            Player.bPressedReloadBtn = true;
        }
        else if ("JumpBtn".Equals(btnname))
        {
            Player.bPressedJumpBtn = true;
        }
        else if ("SlightBtn".Equals(btnname))
        {
            Player.bPressedSightBtn = true;

            // Cover buttons appear only for weapons 1 and 2 while sighting: squatting shows the
            // hide button and standing shows the no-hide button.
            if (GameData.curSelectedGun <= 2 && GameData.curSelectedGun >= 1)
            {
                if (Player.bSight)
                {
                    if(!playerScript)
                    {
                        // The Player is found once by the object name "_Player" and then cached.
                        playerScript = GameObject.Find("_Player").GetComponent<Player>();
                    }
                    if (playerScript.bSquat)
                    {
                        hideObj.SetActiveRecursively(true);
                        nohideObj.SetActiveRecursively(false);
                    }
                    else
                    {
                        hideObj.SetActiveRecursively(false);
                        nohideObj.SetActiveRecursively(true);
                    }
                }
                else
                {
                     hideObj.SetActiveRecursively(false);
                        nohideObj.SetActiveRecursively(false);
                }
            }

        }
        else if ("BackBtn".Equals(btnname))
        {
            GameData.saveGunBullets();
           

            // Both dead and live enemy objects are destroyed so the next round starts empty.
            GameObject[] gangsterObjs = GameObject.FindGameObjectsWithTag("GangstersDeath");

            foreach (GameObject g in gangsterObjs)
            {

                Destroy(g.gameObject);
            }

            

            gangsterObjs = GameObject.FindGameObjectsWithTag("Gangsters");

            foreach (GameObject g in gangsterObjs)
            {

                Destroy(g.gameObject);
            }

          

            GameData.saveGunBullets();

            playObj.SetActiveRecursively(false);
            // Hides the HUD and hands control back to the menu, which sets GAMEMENU.
            Messenger.Broadcast("ShowMenu");

            U3dCallAndroid.showAllAds();
        }
        else if ("HideBtn".Equals(btnname))
        {
             hideObj.SetActiveRecursively(false);
             nohideObj.SetActiveRecursively(true);

             if (!playerScript)
             {
                 playerScript = GameObject.Find("_Player").GetComponent<Player>();
             }
             if (playerScript)
             {
                 playerScript.DoNoHide();
             }

        }
        else if ("ShootBtn".Equals(btnname))
        {
            hideObj.SetActiveRecursively(true);
            nohideObj.SetActiveRecursively(false);

            if (!playerScript)
            {
                playerScript = GameObject.Find("_Player").GetComponent<Player>();
            }
            if (playerScript)
            {
                playerScript.DoHide();
            }
        }
        else if ("SwitchBtn".Equals(btnname))
        {

            // A press within 1 second of the last switch, or after the game is over, is ignored.
            if (Time.time - switchWTime <= 1.0f)
            {
                return;
            }
            if (Player.bGameOver)
            {
                return;
            }
            switchWTime = Time.time;

            hideObj.SetActiveRecursively(false);
            nohideObj.SetActiveRecursively(true);

            // Weapons 1 and 2 switch to 14; weapons 0 and 3..12 switch to curSelectedAwp; 14
            // switches to 13; anything else, such as 13, switches to curSelectedJiQiang.
            if (GameData.curSelectedGun <= 2 && GameData.curSelectedGun >= 1)
            {
                Messenger<int>.Broadcast("switchWeapon",14); 
            }
            else if (GameData.curSelectedGun == 0 || (GameData.curSelectedGun >= 3 && GameData.curSelectedGun <= 12))
            {
                Messenger<int>.Broadcast("switchWeapon",GameData.curSelectedAwp); 
            }
            else if(GameData.curSelectedGun == 14)
            {
                Messenger<int>.Broadcast("switchWeapon", 13); 
            }
            else
            {
                Messenger<int>.Broadcast("switchWeapon",GameData.curSelectedJiQiang); 
            }
            
            // Redraws the labels and weapon icon from GameData.curSelectedGun after the broadcast.
            updatePlayData();
            ShowWeaponSS();
        }
        else if ("ClipBtn".Equals(btnname))
        {
            // Buys up to 5 clips at the current gun's price; fewer may be bought, and a result of
            // 0 means none.
            int count = ClickBuy(5, GameData.gunsBulletsPrice[GameData.curSelectedGun]);
            if (count != 0)
            {
                GameData.saveGunBulletsClip(GameData.curSelectedGun, GameData.gunsBulletsClip[GameData.curSelectedGun] + count);
                updatePlayData();
            }
        }
        else if ("MedicalBtn".Equals(btnname))
        {
            if (GameData.medicalCount > 0)
            {
                // At full health the medkit is kept and nothing happens.
                if (Player.lifeValue >= 100)
                {
                    return;
                }
                
                Messenger.Broadcast("DrinkMedkitSound"); 

                // A medkit heals 40, capped at 100, so 75 becomes 100.
                Player.lifeValue += 40;
                if (Player.lifeValue > 100)
                {
                    Player.lifeValue = 100;
                }

                // The -= decrements the field before saveMedical receives the new value.
                GameData.saveMedical(GameData.medicalCount-=1);
            }
            else
            {
                // With no medkits left, the button buys up to 5 instead of healing.
                int count = ClickBuy(5, GameData.medicalPrice);
                if (count != 0)
                {
                    GameData.saveMedical( GameData.medicalCount + count);
                }
            }
            updatePlayData();
        }
        else if ("GenageBtn".Equals(btnname))
        {
            // The first press selects weapon 13; once it is selected, each press buys one clip for
            // it.
            if (GameData.curSelectedGun != 13)
            {
                Messenger<int>.Broadcast("switchWeapon",13); 
            } 
            else
            {
                int count = ClickBuy(1, GameData.gunsBulletsPrice[13]);
                if (count != 0)
                {
                    GameData.saveGunBulletsClip(13, GameData.gunsBulletsClip[13] + count);
                    updatePlayData();
                }
            }
        }
    }


    public void updatePlayData()
    {
        if (GameData.curSelectedGun == 13)
        {
            // Weapon 13 shows 0 here because its total goes to gCount below.
            gunClip.text = string.Empty + 0;
        }
        else
        {

            gunClip.text = string.Empty + GameData.gunBullets[GameData.curSelectedGun] + "/" + GameData.gunsBulletsClip[GameData.curSelectedGun]; 
        }
        medicalCount.text = string.Empty + GameData.medicalCount;
        coinsCount.text = string.Empty + GameData.coinCount;

        // lifeValue 0..100 is scaled to 0..1, so 40 gives 0.4.
        bloodValue.sliderValue = Player.lifeValue * 0.01f; 

        // Full clips times bullets per clip plus loaded bullets; for example, 2 clips of 1 plus 1
        // loaded gives 3.
        gCount.text = string.Empty + (GameData.gunsBulletsClip[13] * GameData.gunsBulletsPerClip[13] + GameData.gunBullets[13]);

        killCount.text = string.Empty + (GameData.gCount_CustomMode - GameData.gCountKilled_DefaultMode);
    }

    public void ShowPlay()
    {
        // Saves the sensitivity and enemy setting from the settings screen before play starts.
        GameData.saveSensitivityValue(GameData.sensitivityValue);
        GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);
        GameData.gameState = GameState.GAMEPLAY;
        playObj.SetActiveRecursively(true);
        hideObj.SetActiveRecursively(false);
        nohideObj.SetActiveRecursively(true);

        ShowWeaponSS();
    }


    /// <summary>
    /// The camera changes only after the slider moves at least 0.05 from the last applied value:
    /// 0.30 to 0.34 is ignored, while 0.30 to 0.40 applies.
    /// </summary>
    public void DoCameraFovS()
    {
        if(Mathf.Abs(preCameraFovSV - cameraFovS.sliderValue) >= 0.05f)
        {
        // Maps the slider to fovmin plus up to 37.
        GameData.fov = cameraFovS.sliderValue * 37f + GameData.fovmin;
        
    
        preCameraFovSV = cameraFovS.sliderValue;

        Camera.mainCamera.fov = GameData.fov;
        }
    }


    /// <summary>
    /// If the coins cover count * price, it charges that and returns count. Otherwise it buys as
    /// many whole units as the coins cover; for example, 12 coins at price 5 buys 2 for 10. If not
    /// even one unit is affordable, it shows the no-coins message with the price and returns 0.
    /// Callers save the returned quantity themselves.
    /// </summary>
    public int ClickBuy(int count,int price)
    {
        int zcount = count * price;
        if (GameData.coinCount >= zcount)
        {
            GameData.saveCoinCount(GameData.coinCount - zcount);

            Messenger<string>.Broadcast("showKillEnemyMsg", "+"+count+"/"+"-"+zcount+" coins");

            return count;
        }
        else
        {
            int ncount = GameData.coinCount / price;

            if (ncount > 0)
            {
                GameData.saveCoinCount(GameData.coinCount - ncount * price);

                Messenger<string>.Broadcast("showKillEnemyMsg", "+" + ncount + "/" + "-" + ncount * price + " coins");

                return ncount;
            }

            Messenger<string>.Broadcast("showMsg", GameData.noCoins + "Price:" + price);

            return 0;
        }
    }


    public void ShowWeaponSS()
    {
        // Weapons without a case, such as 13 and 14, keep this default sprite name.
        string fileName = "WB_awp_2";
        switch (GameData.curSelectedGun)
        {
            case 0:
                fileName = "WX_MP7_2";
                break;
            case 1:
                fileName = "WX_awp2_2";
                break;
            case 2:
                fileName = "WB_awp_2";
                break;

            case 3:
                fileName = "WX_AK47_2";
                break;

            case 4:
                fileName = "WX_M16A2_2";
                break;

            case 5:
                fileName = "WX_MP5SD5_2";
                break;

            case 6:
                fileName = "WX_Kriss_2";
                break;

            case 7:
                fileName = "WX_PPSh41_2";
                break;

            case 8:
                fileName = "WX_HK417_2";
                break;

            case 9:
                fileName = "WX_Saiga12K_2";
                break;

            case 10:
                fileName = "WX_FNFAL_2";
                break;

            case 11:
                fileName = "WX_K1A1_2";
                break;


            case 12:
                fileName = "WX_XCR_2";
                break;
           
        }
        weaponSS.spriteName =fileName;
    }
    
    /// <summary>
    /// ShowWeaponSS sets this sprite's name, so each name must exist in the sprite's atlas.
    /// </summary>
    public UISprite weaponSS;
}
