/*
 * Holds the game's shared static state and its persistent settings, stored through
 * PreviewLabs.PlayerPrefs, which the alias puts in place of Unity's class. Awake calls initData,
 * which for each setting writes the field's default when its key is missing and otherwise loads
 * the stored value, then grants a timed coin reward and flushes. Each save method writes one key,
 * updates the matching static and flushes at once, so callers need no separate save step. Per-gun
 * values are parallel arrays indexed like guns and stored under the gun name, the name plus "G"
 * and the name plus "A".
 */
using System;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GameData : MonoBehaviour {
	public static float leiDaWidth = 154f;

	public static bool isSound = true;
	public static bool bCh = false;

	public static GameState gameState = GameState.GAMEMENU;

	/// <summary>
	/// Every per-gun array below has the same 16 entries in this order, so one index picks one gun
	/// across all of them.
	/// </summary>
	public static string[] guns = new string[] {"MP7" ,"AWP", "AWP2" ,"AK47"	,"M16A2" ,"MP5SD5"	,"Kriss"	,"PPSh41" ,"HK417"	,"Saiga12K" ,"FNFAL" ,"K1A1"	,"XCR"	,"BOMB"    ,"DESERTEAGLE", "NULL"};
	/// <summary>
	/// Starts at zero for every gun; initData replaces entries from the "&lt;gun&gt;G" keys.
	/// </summary>
	public static int[] gunBullets = new int[guns.Length];
	public static int[] gunsBulletsPerClip = new int[]
		{30 	,15 	,15    ,30 , 30 	, 30 	, 30 	, 30 	, 30 	, 30 	, 30 		, 30 	, 30   , 5   , 15   ,0};

	/// <summary>
	/// Default values only: initData overwrites each entry from the key named after the gun once
	/// that key is stored.
	/// </summary>
	public static int[] gunsBulletsClip = new int[]
		{10    , 10     , 2      , 20 	, 20 	, 20 	, 20 	, 20 	, 20 	, 20 	, 20 	, 20 	, 20   , 2	 , 10   ,0};
	public static float[] FRATES = new float[] {5, 3, 3, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 0, 0, 0};
	public static float[] DMGS = new float[] {3, 5, 5, 3, 2, 3, 3, 2, 2,   3, 2, 3,  2, 0, 0, 0};
	public static float[] gunsAttackPower = new float[]
		{100   , 10000  , 10000   , 100	,  100	,	100	, 100	, 100	, 100 	, 100, 	100	,	100, 	100   , 10000	,50		, 0};
	public static int[] gunsBulletsPrice = new int[]
		{80 	,80 	,80     ,80 	, 80 	, 80 	, 80 	, 80 	, 80 	, 80 	, 80 	, 80 	, 80  ,  300   ,50   ,0};
	public static int[] gunsPrice = new int[]
		{13000 	,12000 	,12000  ,6000    , 6000 	, 6000 	, 6000 	, 6000 	, 6000 	, 6000 	, 5000	, 5000 	, 4000   , 1000	,1000  ,0};

	public static bool[] gunBActivate = new bool[]
		{true 	, false	, true	, false  , false	, false 	, false 	, false 	, false 	, false 	, false 	, false 	, false 	 , true      ,true ,true};

	/// <summary>
	/// Maps are indexed 0 to 5 and stored under "MAP0" to "MAP5".
	/// </summary>
	public static bool[] mapBActivate = new bool[]
		{true 	, false	, false	, false  , false	, false};

	/// <summary>
	/// Starting balance, used only when no coin key is stored yet.
	/// </summary>
	public static int coinCount = 1800;

	public static int[] mapPrice = new int[]
		{7000 ,8000 ,9000  ,9000    , 9000 	, 9000 	};

	private static string coinCountStr = "coinCount";
	private static string rewardCoinsStr = "rewardCoins";

	public static int defensePower = 0;
	public static string defensePowerStr = "defensePower";
	/// <summary>
	/// Derived from defensePower and never stored; see saveDefensePower for the formula.
	/// </summary>
	public static float defensePowerxs;

	public static float terroristsIntelligent = 1.0f;
	public static string terroristsIntelligentStr = "terroristsIntelligent";

	public static int curSelectedGun = 0;
	public static string curSelectedJiQiangStr = "curSelectedJiQiang";
	public static int curSelectedJiQiang = 0;
	public static int curSelectedAwp = 2;
	public static string curSelectedAwpStr = "curSelectedAWP";

	public static float sensitivityValue = 0.18f;
	public static string sensitivityValueStr = "sensitivityValue";

	public static long preTime = 0;
	public static long startGameTime = 0;
	public static string startTimeStr = "startGameTime";

	public const float EnemyShootPlayerDistance = 20f;

	public const float fireInterval = 0.5f;

	public static int gangsterMinCount = 8;
	public static int gangsterMaxCount = 100;

	public static string packageName = "com.calvizo.linefire";
	public static string packageNameFreeVersion = "com.calvizo.linefirefree";

	public static string enterNumbers = "Please Input Number!";
	public static string noCoins = "There is not enough coins.";
	/// <summary>
	/// Buy replaces the "$" with the total cost.
	/// </summary>
	public static string buySuccess = "Buy success, Spend $ Coins.";
	public static string greaterZero = "Please input greater than 0";

	public static int gCountOneWave_DefaultMode = 3;
	public static int gCountKilled_DefaultMode = 0;

	public static int gCount_CustomMode = 4;
	public static string gCountCustomModeStr = "GCountCustomMode";
	public static int gCountOneWave_CustomMode = 5;
	public static int gCountKilled_CustomMode = 0;

	public static bool bLookDownMap = true;

	public static int curMap = 1;
	public static int curMapPos = 4;

	public static float fov = 30.0f;
	public static float fovmin = 5.0f;
	public static float fovmax = 50.0f;

	public const float xWidth = 125f;
	public const float yHeight = 143f;

	public static string medical = "medical";
	public static int medicalPrice = 60;
	public static int medicalCount = 5;

	public static Vector2 touchDownPosition;
	public static Vector2 touchUpPosition;

	public static bool bRemoveAds = false;
	public static string bRemoveAdsStr = "bRemoveAds";

	public static int rateCount = 0;
	public static string rateCountStr = "rateCount";

	public static int descCount = 0;
	public static string descStr = "descCount";

	public static int kills = 0;
	public static int headshots = 0;
	public static int shootCount = 1;
	public static int shoothited = 0;

	/// <summary>
	/// Loading in Awake puts the stored values in place before Start runs on objects in the same
	/// scene.
	/// </summary>
	void Awake()
	{
		initData();
	}

	/// <summary>
	/// Writes the key, then the field, then flushes; other code reads coinCount directly.
	/// </summary>
	public static void saveCoinCount(int cc)
	{
		PlayerPrefs.SetInt(coinCountStr, cc);
		coinCount = cc;
		FlushAllData();
	}

	public static void saveGunBulletsClip(int gunIndex, int gb)
	{
		PlayerPrefs.SetInt(GameData.guns[gunIndex],gb);
		GameData.gunsBulletsClip[gunIndex] = gb;
		FlushAllData();
	}

	/// <summary>
	/// Saves only the currently selected gun's count, under the gun name plus "G".
	/// </summary>
	public static void saveGunBullets()
	{
		PlayerPrefs.SetInt(GameData.guns[GameData.curSelectedGun]+"G",GameData.gunBullets[GameData.curSelectedGun]);
		FlushAllData();
	}

	public static void saveMedical(int mm)
	{
		PlayerPrefs.SetInt(medical, mm);
		medicalCount = mm;
		FlushAllData();
	}

	public static void saveDefensePower(int dp)
	{
		PlayerPrefs.SetInt(defensePowerStr, dp);
		defensePower = dp;
		// Multiplier is 1 / (1 + defensePower / 10000): 0 gives 1, 10000 gives 0.5, and from about
		// 23334 upward it is held at the 0.3 floor.
		defensePowerxs = (1f/(defensePower*0.0001f + 1f));
		if(defensePowerxs <= 0.3f)
		{
			defensePowerxs = 0.3f;
		}
		FlushAllData();
	}

	public static void saveTerroristsIntelligent(float ti)
	{
		PlayerPrefs.SetFloat(terroristsIntelligentStr, ti);
		terroristsIntelligent = ti;
		FlushAllData();
	}

	public static void saveCurSelectedJiQiang(int sg)
	{
		PlayerPrefs.SetInt(curSelectedJiQiangStr, sg);
		curSelectedJiQiang = sg;
		FlushAllData();
	}

	public static void saveCurSelectedAwp(int sa)
	{
		PlayerPrefs.SetInt(curSelectedAwpStr, sa);
		curSelectedAwp = sa;
		FlushAllData();
	}

	public static void saveSensitivityValue(float sv)
	{
		PlayerPrefs.SetFloat(sensitivityValueStr, sv);
		sensitivityValue = sv;
		FlushAllData();
	}

	public static void saveGunBActivate(int index, bool gb)
	{
		// SetBool belongs to the PreviewLabs PlayerPrefs class used here, not to Unity's.
		PlayerPrefs.SetBool(GameData.guns[index]+"A", gb);
		gunBActivate[index] = gb;
		FlushAllData();
	}

	public static void saveMapBActivate(int index, bool mb)
	{
		PlayerPrefs.SetBool("MAP"+index, mb);
		mapBActivate[index] = mb;
		FlushAllData();
	}

	public static void FlushAllData()
	{
		PlayerPrefs.Flush();
	}

	public void initData()
	{
		// Bounded by gunsBulletsClip.Length but also indexes guns, which works because both hold
		// 16 entries.
		for(int i = 0;i<gunsBulletsClip.Length;i++)
		{
			if(!PlayerPrefs.HasKey(guns[i]))
			{
				PlayerPrefs.SetInt(guns[i],gunsBulletsClip[i]);
			}
			else
			{
				gunsBulletsClip[i] = PlayerPrefs.GetInt(guns[i]);
			}
		}
		
		
		for(int j = 0;j<gunBullets.Length;j++)
		{
			if(!PlayerPrefs.HasKey(guns[j]+"G"))
			{
				PlayerPrefs.SetInt(guns[j]+"G",gunBullets[j]);
			}
			else
			{
				gunBullets[j] = PlayerPrefs.GetInt(guns[j]+"G");
			}
		}
		
		for(int k = 0;k<gunBActivate.Length;k++)
		{
			if(!PlayerPrefs.HasKey(guns[k]+"A"))
			{
				PlayerPrefs.SetBool(guns[k]+"A",gunBActivate[k]);
			}
			else
			{
				gunBActivate[k] = PlayerPrefs.GetBool(guns[k]+"A");
			}
		}
		
		for(int l = 0;l<mapBActivate.Length;l++)
		{
			if(!PlayerPrefs.HasKey("MAP"+l))
			{
				PlayerPrefs.SetBool("MAP"+l,mapBActivate[l]);
			}
			else
			{
				mapBActivate[l] = PlayerPrefs.GetBool("MAP"+l);
			}
		}
		
		if(!PlayerPrefs.HasKey(coinCountStr))
		{
			PlayerPrefs.SetInt(coinCountStr, coinCount);
		}
		else
		{
			coinCount = PlayerPrefs.GetInt(coinCountStr);
		}

		if(!PlayerPrefs.HasKey(defensePowerStr))
		{
			PlayerPrefs.SetInt(defensePowerStr, defensePower);
		}
		else
		{
			defensePower = PlayerPrefs.GetInt(defensePowerStr);
		}
		// Recomputed here because the multiplier itself is never stored.
		defensePowerxs = (1f/(defensePower*0.0001f + 1f));
		if(defensePowerxs <= 0.3f)
		{
			defensePowerxs = 0.3f;
		}
		
		if(!PlayerPrefs.HasKey(terroristsIntelligentStr))
		{
			PlayerPrefs.SetFloat(terroristsIntelligentStr, terroristsIntelligent);
		}
		else
		{
			terroristsIntelligent = PlayerPrefs.GetFloat(terroristsIntelligentStr);
		}
		
		if(!PlayerPrefs.HasKey(curSelectedJiQiangStr))
		{
			PlayerPrefs.SetInt(curSelectedJiQiangStr, curSelectedJiQiang);
		}
		else
		{
			curSelectedJiQiang = PlayerPrefs.GetInt(curSelectedJiQiangStr);
		}
		
		if(!PlayerPrefs.HasKey(curSelectedAwpStr))
		{
			PlayerPrefs.SetInt(curSelectedAwpStr, curSelectedAwp);
		}
		else
		{
			curSelectedAwp = PlayerPrefs.GetInt(curSelectedAwpStr);
		}
		
		// The active gun always starts as the saved curSelectedJiQiang, never the saved
		// curSelectedAwp.
		curSelectedGun = curSelectedJiQiang;

		if(!PlayerPrefs.HasKey(sensitivityValueStr))
		{
			PlayerPrefs.SetFloat(sensitivityValueStr, sensitivityValue);
		}
		else
		{
			sensitivityValue = PlayerPrefs.GetFloat(sensitivityValueStr);
		}
		
		if(!PlayerPrefs.HasKey(medical))
		{
			PlayerPrefs.SetInt(medical, medicalCount);
		}
		else
		{
			medicalCount = PlayerPrefs.GetInt(medical);
		}
		
		if(!PlayerPrefs.HasKey(gCountCustomModeStr))
		{
			PlayerPrefs.SetInt(gCountCustomModeStr, gCount_CustomMode);
		}
		else
		{
			gCount_CustomMode = PlayerPrefs.GetInt(gCountCustomModeStr);
		}
		
		if(!PlayerPrefs.HasKey(bRemoveAdsStr))
		{
			PlayerPrefs.SetBool(bRemoveAdsStr, bRemoveAds);
		}
		else
		{
			bRemoveAds = PlayerPrefs.GetBool(bRemoveAdsStr);
		}
		
		// First run stores the current time. Later, once more than 4 hours (14,400,000 ms) have
		// passed, a player holding 400 coins or fewer gets 1000. The timestamp is reset whether or
		// not coins were given, so the next reward needs another 4 hours.
		if(!PlayerPrefs.HasKey(rewardCoinsStr))
		{
			PlayerPrefs.SetLong(rewardCoinsStr, currentTimeMillis());
		}
		else
		{
			preTime = PlayerPrefs.GetLong(rewardCoinsStr);
			if(currentTimeMillis() - preTime > 4*60*60*1000L)//4 hour
			{
				if(coinCount <= 400 )
				{
					saveCoinCount(coinCount + 1000);
					// This broadcast happens during Awake; with no "showMsg" listener registered
					// yet, the default mode drops it silently.
					Messenger<string>.Broadcast("showMsg", "Reward "+1000+" coins");
				}
				
				PlayerPrefs.SetLong(rewardCoinsStr, currentTimeMillis());
			}
		}
		
		// Set once on first launch and kept from then on.
		if( !PlayerPrefs.HasKey(startTimeStr) )
		{
			startGameTime = currentTimeMillis();
			PlayerPrefs.SetLong(startTimeStr, startGameTime);
		}
		else
		{
			startGameTime = PlayerPrefs.GetLong(startTimeStr);
		}
		
		if( !PlayerPrefs.HasKey(rateCountStr) )
		{
			PlayerPrefs.SetInt(rateCountStr,rateCount);
		}
		else
		{
			rateCount  = PlayerPrefs.GetInt(rateCountStr);
		}
		
		if( !PlayerPrefs.HasKey(descStr) )
		{
			PlayerPrefs.SetInt(descStr,descCount);
		}
		else
		{
			descCount = PlayerPrefs.GetInt(descStr);
		}
		
		FlushAllData();
	}

	public static long currentTimeMillis()
	{
		// Milliseconds from the Unix epoch to DateTime.Now, which reads the local clock; the
		// reward check here only uses the difference of two readings.
		System.DateTime dt1970 = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeSpan ts = System.DateTime.Now - dt1970;
		return (long)ts.TotalMilliseconds;
	}

	public static void saveGCount(int gc)
	{
		PlayerPrefs.SetInt(gCountCustomModeStr, gc);
		gCount_CustomMode = gc;
		FlushAllData();
	}

	public static void saveBRemoveAds(bool ra)
	{
		PlayerPrefs.SetBool(bRemoveAdsStr, ra);
		bRemoveAds = ra;
		FlushAllData();
	}


	public static void saveRateCount(int rc)
	{
		PlayerPrefs.SetInt(rateCountStr, rc);
		rateCount = rc;
		FlushAllData();
	}

	public static void saveDescCount(int dc)
	{
		PlayerPrefs.SetInt(descStr, dc);
		descCount = dc;
		FlushAllData();
	}

	/// <summary>
	/// Returns how many items were bought, or 0 after broadcasting why not. For "3" at price 80
	/// with 1800 coins, the cost is 240, coins drop to 1560, the message reads "Buy success, Spend
	/// 240 Coins." and it returns 3.
	/// </summary>
	public static int Buy(string countStr, int iPrice)
	{
		try
		{
			int c = int.Parse(countStr);
			if( c <= 0)
			{
				Messenger<string>.Broadcast("showMsg", greaterZero);
				return 0;
			}
			int cost = c * iPrice;
			
			// Not enough coins: nothing is charged and control falls through to return 0.
			if(cost > coinCount)
			{
				Messenger<string>.Broadcast("showMsg", noCoins+"Need "+cost+" Coins");
			}
			else
			{
				saveCoinCount(coinCount - cost);
				string temp = buySuccess;
				temp = temp.Replace("$", ""+cost);
				Messenger<string>.Broadcast("showMsg", temp);
				return c;
			}
			
		}
		catch(Exception)
		{
			// Non-numeric, empty, null or out-of-range text makes int.Parse throw, which lands
			// here.
			Messenger<string>.Broadcast("showMsg", enterNumbers);
		}
		return 0;
	}
}
