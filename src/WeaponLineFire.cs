/*
 * Runs a weapon shop screen that shows guns four slots per page. Messenger events show the page,
 * show details of the chosen gun and refresh coins, and button names are routed to
 * ResponseWeaponsBtn. Selecting, buying rounds and unlocking read and write GameData arrays
 * indexed by gun number, and successful changes redraw labels and pages.
 */
using UnityEngine;

public class WeaponLineFire : MonoBehaviour {
	
	public GameObject[] weaponsObjs;
	private int curPage = 0;
	private int pageCount=4;
	private int weaponsCount=13;
	private int curSelectedGun;
	public GameObject[] weaponsShowObjs;
	public GameObject bulletPriceBg;
	public UILabel bulletPrice;
	public GameObject unlockPriceBg;
	public UILabel unlockPrice;
	public GameObject selectedKK;
	public UISlider dmgs;
	public UISlider frates;
	public UILabel dmgsLabel;
	public UILabel fratesLabel;
	public UILabel bulletCount;
	public UILabel coins;
	public GameObject[] wlocks;
	void Start () {
		Messenger.AddListener ("ShowWeapons", ShowWeapons);
		Messenger.AddListener ("ShowWeapon", ShowWeapon);
		Messenger.AddListener("updateStoreData",updateStoreData);
		Messenger<string>.AddListener ("ResponseWeaponsBtn", ResponseWeaponsBtn);
		curSelectedGun = GameData.curSelectedGun;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowWeapons(){
		foreach (GameObject obj in weaponsObjs) {
			obj.SetActiveRecursively(false);
		}
		// The highlight frame shows only when the equipped gun lies on the current page; page 1
		// covers guns 4 to 7.
		if(GameData.curSelectedGun>=curPage*pageCount && GameData.curSelectedGun<=curPage*pageCount+pageCount-1 && GameData.curSelectedGun<=12)
		{
			selectedKK.transform.position=weaponsObjs[GameData.curSelectedGun].transform.position;
			selectedKK.SetActiveRecursively(true);
		}else{
			selectedKK.SetActiveRecursively(false);
		}
		for (int i = 0; i < pageCount; i++) {
			int index =curPage*pageCount+i;
			if(index<weaponsCount)
			{
				weaponsObjs[curPage*pageCount+i].SetActiveRecursively(true);
			}
			// Lock icons are reused per slot: index%4 picks the slot, so gun 6 uses lock 2.
			int k=index%4;
			if(GameData.gunBActivate[index])
			{
				wlocks[k].SetActiveRecursively(false);
			}
			else
			{
				wlocks[k].SetActiveRecursively(true);
			}
		}
	}
	public void ShowWeapon(){
		if(curSelectedGun>=curPage*pageCount && curSelectedGun<=curPage*pageCount+pageCount-1)
		{
			selectedKK.transform.position=weaponsObjs[curSelectedGun].transform.position;
			selectedKK.SetActiveRecursively(true);
		}else{
			selectedKK.SetActiveRecursively(false);
		}
		if(GameData.gunBActivate[curSelectedGun])
		{
			bulletPriceBg.SetActiveRecursively(true);
			unlockPriceBg.SetActiveRecursively(false);
			unlockPrice.gameObject.SetActiveRecursively(false);
			bulletPrice.gameObject.SetActiveRecursively(true);
			// The shown price is ten times the per-round price, matching the ten rounds BuyBullet
			// adds.
			bulletPrice.text=string.Empty+ GameData.gunsBulletsPrice[curSelectedGun]*10;
		}else{
			bulletPriceBg.SetActiveRecursively(false);
			unlockPriceBg.SetActiveRecursively(true);
			bulletPrice.gameObject.SetActiveRecursively(false);
			unlockPrice.gameObject.SetActiveRecursively(true);
			unlockPrice.text=string.Empty+GameData.gunsPrice[curSelectedGun];
		}
		bulletCount.text=string.Empty+GameData.gunsBulletsClip[curSelectedGun] +"/X";

		// Stats on a 0 to 5 scale map to 0 to 1 sliders; a value of 3 shows 0.6 and the label 60.
		dmgs.sliderValue=GameData.DMGS[curSelectedGun]/5f;
		frates.sliderValue=GameData.FRATES[curSelectedGun]/5f;
		dmgsLabel.text=string.Empty+((int)(dmgs.sliderValue*100));
		fratesLabel.text=string.Empty+((int)(frates.sliderValue*100));
		for (int i = 0; i < weaponsCount; i++) {
			if(i==curSelectedGun)
			{
				weaponsShowObjs[i].SetActiveRecursively(true);
			}else{
				weaponsShowObjs[i].SetActiveRecursively(false);
			}
		}
	}
	public void ResponseWeaponsBtn(string btnname) {
		if ("W_Next".Equals(btnname)) {
			// Paging wraps: Next on the last page goes to page 0, and Pre on page 0 goes to the
			// last page.
			curPage++;
			if(curPage >=pageCount)
			{
				curPage=0;
			}
			ShowWeapons();
		} else if ("W_Pre".Equals(btnname)) {
			curPage--;
			if(curPage<=-1)
			{
				curPage=pageCount-1;
			}
			ShowWeapons();
		}else if(btnname.StartsWith("WeaponW"))
		{
			// Button names carry a 1-based gun number, so WeaponW5 selects index 4. Only unlocked
			// guns become equipped; indices 1 and 2 are saved with one GameData method and all
			// others with another.
			int index=int.Parse(btnname.Replace("WeaponW",string.Empty));
			curSelectedGun=index-1;
			if(GameData.gunBActivate[curSelectedGun])
			{
				GameData.curSelectedGun=curSelectedGun;
				if (GameData.curSelectedGun <= 2 && GameData.curSelectedGun>=1)
					GameData.saveCurSelectedAwp (GameData.curSelectedGun);
				else
					GameData.saveCurSelectedJiQiang (GameData.curSelectedGun);
			}
			ShowWeapon();
		}else if("BuyBullet".Equals(btnname))
		{
			// A nonzero result from Buy means success, and only then do the count and coin labels
			// change.
			if(GameData.Buy("10",GameData.gunsBulletsPrice[curSelectedGun])!=0)
			{
				GameData.saveGunBulletsClip(curSelectedGun,GameData.gunsBulletsClip[curSelectedGun]+10);
				bulletCount.text=string.Empty+GameData.gunsBulletsClip[curSelectedGun] +"/X";
				coins.text=string.Empty+GameData.coinCount;
			}
		}else if("UnlockBtn".Equals(btnname))
		{
			// A successful unlock also equips the gun and redraws both the page and the detail
			// panel.
			if(GameData.Buy("1",GameData.gunsPrice[curSelectedGun])!=0)
			{
				GameData.saveGunBActivate(curSelectedGun,true);
				coins.text=string.Empty+GameData.coinCount;
				GameData.curSelectedGun=curSelectedGun;
				ShowWeapons();
				ShowWeapon();
			}
		}else if("MoreBtn".Equals(btnname))
		{
			if(U3dCallAndroid.bFreeVersion)
			{
				U3dCallAndroid.showAllAds();
			}else
			{
				U3dCallAndroid.OpenPay ();
			}
		}else if("FreeCoinsBtn".Equals(btnname))
		{
			U3dCallAndroid.showTapjoy();
		}else if("IabCoinsBtn".Equals(btnname))
		{
			// GameData.bCh chooses which of two U3dCallAndroid lists opens.
			if(GameData.bCh)
			{
				U3dCallAndroid.OpenWanpuList();
			}else
			{
				U3dCallAndroid.OpenIabList();
			}
		}
	}
	public void updateStoreData()
	{
		coins.text=string.Empty+GameData.coinCount;
	}
}
