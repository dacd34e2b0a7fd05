/*
 * Drives the game as a separate process per test through GameProcess. Each test builds one,
 * optionally seeded with saved values from GameProcess.Saved or an earlier run's DataHome. It
 * types commands with Do and reads the screen back through Get, Shown, Coins and Enemies. Round
 * presses the menu and store Play buttons to start a round, and Sounds pulls one source's sound
 * names out of a screen that Do returned. Parallel runs are switched off at assembly level, so
 * xUnit runs these tests one after another.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the scene the program builds and the commands a player types.</summary>
public class JobTests
{
	/// <summary>
	/// Returns a timestamp the given number of hours before now, on the same clock. The 3600000L
	/// keeps the product in long, because as int it would overflow past 596 hours. For 5 hours the
	/// result is now minus 18,000,000 ms.
	/// </summary>
	static long HoursAgo(int hours)
	{
		// The game's own clock: local time counted as milliseconds since 1970.
		return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds - hours * 3600000L;
	}

	[Fact]
	public void LaunchCreatesSavedDataAndShowsTheMenu()
	{
		using GameProcess g = new GameProcess();
		// A fresh data home starts on the menu with the first page's two maps and the lock over
		// the second of them; the 1800 coins and the $8000 map price appear with no saved data.
		Assert.Equal(new[] { "menuObj", "mapObjs0", "mapObjs1", "unlocks1" }, g.Shown);
		Assert.Equal("1800", g.Get("coins"));
		Assert.Equal("$8000", g.Get("priceText1"));
		// Saved lines hold name, type letter and value separated by tabs, so the first launch
		// writes its starting values to disk before any command is typed.
		string saved = File.ReadAllText(GameProcess.SavedFile(g.DataHome));
		Assert.Contains("coinCount\ti\t1800", saved);
		Assert.Contains("AWP2A\tb\tTrue", saved);
		Assert.Contains("sensitivityValue\tf\t0.18", saved);
	}

	[Fact]
	public void LaunchLoadsSavedCoinsMapsAndGuns()
	{
		using GameProcess g = new GameProcess(dataHome: GameProcess.Saved("coinCount i 5000", "MAP1 b True", "curSelectedJiQiang i 3"));
		Assert.Equal("5000", g.Get("coins"));
		Assert.DoesNotContain("unlocks1", g.Shown);
		g.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn");
		Assert.StartsWith("life 100, AK47 ", g.Get("player"));
	}

	[Theory]
	[InlineData(400, 5, 1400)]
	[InlineData(401, 5, 401)]
	[InlineData(100, 3, 100)]
	public void TheGiftOfThousandCoinsComesAfterFourHoursAtFourHundredOrLess(int coins, int hoursAgo, int expected)
	{
		using GameProcess g = new GameProcess(dataHome: GameProcess.Saved("coinCount i " + coins, "rewardCoins l " + HoursAgo(hoursAgo)));
		Assert.Equal(expected.ToString(), g.Get("coins"));
	}

	[Fact]
	public void MenuMapPagesWrapAndMapsAreSelectedBoughtOrRefused()
	{
		using GameProcess g = new GameProcess(dataHome: GameProcess.Saved("coinCount i 9000"));
		// PreBtn from the first page wraps to the page holding mapObjs4 and mapObjs5, and NextBtn
		// wraps back.
		g.Do("MenuBtnResponse PreBtn");
		Assert.Equal(new[] { "menuObj", "mapObjs4", "mapObjs5", "unlocks0", "unlocks1" }, g.Shown);
		// Buying with 9000 coins at the $8000 price leaves 1000, and cyan marks the chosen map.
		g.Do("MenuBtnResponse NextBtn", "MenuBtnResponse MapBtn2");
		Assert.Equal(1000, g.Coins);
		Assert.Equal("cyan", g.Get("mapObjs1"));
		Assert.DoesNotContain("unlocks1", g.Shown);
		// A refused purchase leaves the coins alone, leaves mapObjs2 uncoloured and keeps its lock
		// shown.
		g.Do("MenuBtnResponse NextBtn", "MenuBtnResponse MapBtn3");
		Assert.Equal(1000, g.Coins);
		Assert.Null(g.Get("mapObjs2"));
		Assert.Contains("unlocks0", g.Shown);
		// Two more NextBtn presses come back to the page where the bought map is still cyan.
		g.Do("MenuBtnResponse NextBtn", "MenuBtnResponse NextBtn");
		Assert.Equal("cyan", g.Get("mapObjs1"));
		// Map 2's enemy points are its own (curMapPos 6): a wave finds them.
		g.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn");
		Assert.Equal(3, g.Enemies.Length);
	}

	[Fact]
	public void PhoneButtonsReachTheBridgeAndGrantNothing()
	{
		using GameProcess g = new GameProcess();
		// Eleven menu and store buttons go through Do, and their outputs are joined so the phone
		// lines can be searched in one string.
		string said = string.Join("\n", new[] {
			"MenuBtnResponse ShareBtn", "MenuBtnResponse RateBtn", "MenuBtnResponse ProGameBtn", "MenuBtnResponse MoreBtn",
			"MenuBtnResponse ExitBtn", "MenuBtnResponse CoinsBtn", "ResponseStoreBtn FreeCoinsBtnShop", "ResponseStoreBtn PayCoinsBtnShop",
			"ResponseStoreBtn WeaponsBtn", "ResponseWeaponsBtn IabCoinsBtn", "ResponseWeaponsBtn MoreBtn" }.Select(c => g.Do(c)));
		foreach (string line in new[] { "share the game", "ask for a rating", "open the pro game's store page", "ask whether to exit",
			"open the Tapjoy free-coins offers", "open the coin purchase page: not paid", "open the in-app billing list: not paid" })
			Assert.Contains("[phone] " + line, said);
		// Exactly three of those buttons produce an ad line, and none of them changes the 1800
		// coins.
		Assert.Equal(3, said.Split('\n').Count(l => l.StartsWith("[phone] show ") && l.EndsWith(" ad")));
		Assert.Equal(1800, g.Coins);
		// Waiting 30 seconds lets the round end in failure, which makes the game-over buttons
		// reachable.
		g.Do("ResponseStoreBtn PlayBtn", "wait 30");
		Assert.Contains("[phone] share the game", g.Do("ResponseGameOverBtn ShareBtn"));
		Assert.Contains("[phone] ask for a rating", g.Do("ResponseGameOverBtn RateBtn"));
		Assert.Contains("[phone] open the pro game's store page", g.Do("ResponseGameOverBtn ProGameBtn"));
		Assert.Equal(1800, g.Coins);
	}

	[Fact]
	public void StorePagesSaveTheEnemyCountAndSetTheSliders()
	{
		using GameProcess g = new GameProcess();
		g.Do("MenuBtnResponse CoinsBtn");
		Assert.Equal(new[] { "storeObj", "shopObj", "iabObj" }, g.Shown);
		// TAdd leaves gCount at 5, a value that a reopened process reads back later in this test.
		g.Do("ResponseStoreBtn SettingsBtn", "ResponseStoreBtn TAdd");
		Assert.Equal(new[] { "storeObj", "settingObj" }, g.Shown);
		Assert.Equal("5", g.Get("gCount"));
		// The number after the label's colon is parsed invariantly and compared to five decimals
		// against the 0.18 starting value.
		Assert.Equal(0.18, double.Parse(g.Get("sensitivityLabel").Split(':')[1], CultureInfo.InvariantCulture), 5);
		// The asserted pairs fit a sensitivity of slider plus 0.03 and an intelligence of slider
		// times 100 plus 1: a slider at 0.5 gives 0.53 and 51.
		g.Do("slider sensitivity 0.5", "slider intelligentUISlider 0.5");
		Assert.Equal("Adjust Sensitivity:0.53", g.Get("sensitivityLabel"));
		Assert.Equal("Terrorist Intelligent:51", g.Get("intelligent"));
		g.Do("ResponseStoreBtn WeaponsBtn");
		Assert.Contains("weaponObj", g.Shown);
		// "show a" is a prefix, so any show-ad phone line produced on leaving the store matches
		// it.
		Assert.Contains("[phone] show a", g.Do("ResponseStoreBtn BackBtn"));
		Assert.Equal(new[] { "menuObj", "mapObjs0", "mapObjs1", "unlocks1" }, g.Shown);
		using GameProcess again = new GameProcess(dataHome: g.DataHome);
		again.Do("MenuBtnResponse SettingBtn");
		Assert.Equal("5", again.Get("gCount"));
		// Entering the settings page keeps the saved values.
		using GameProcess saved = new GameProcess(dataHome: GameProcess.Saved("sensitivityValue f 0.53", "terroristsIntelligent f 6"));
		saved.Do("MenuBtnResponse SettingBtn");
		Assert.Equal(("0.50", "Adjust Sensitivity:0.53"), (saved.Get("sensitivity"), saved.Get("sensitivityLabel")));
		Assert.Equal(("0.05", "Terrorist Intelligent:6"), (saved.Get("intelligentUISlider"), saved.Get("intelligent")));
	}

	[Theory]
	[InlineData(2, "TReduce")]
	[InlineData(100, "TAdd")]
	public void TheEnemyCountStaysFromTwoToHundred(int count, string button)
	{
		using GameProcess g = new GameProcess(dataHome: GameProcess.Saved("GCountCustomMode i " + count));
		// Counts already at the ends stay put: TReduce at 2 and TAdd at 100 leave the count
		// unchanged.
		g.Do("MenuBtnResponse SettingBtn", "ResponseStoreBtn " + button);
		Assert.Equal(count.ToString(), g.Get("gCount"));
	}

	[Fact]
	public void WeaponsPageEquipsOwnedGunsBuysClipsAndUnlocks()
	{
		using GameProcess g = new GameProcess(dataHome: GameProcess.Saved("coinCount i 7000"));
		// W_Pre from the first weapon page wraps to the page that holds weaponsObjs12.
		g.Do("MenuBtnResponse PlayBtn", "ResponseWeaponsBtn W_Pre");
		Assert.Contains("weaponsObjs12", g.Shown);
		// WeaponW3 on the first page is owned, so pressing it only selects it.
		g.Do("ResponseWeaponsBtn W_Next", "ResponseWeaponsBtn WeaponW3");
		Assert.Equal("weaponsObjs2", g.Get("selectedKK on"));
		g.Do("ResponseWeaponsBtn WeaponW4");
		// WeaponW4 is locked, with an unlock price of 6000.
		Assert.Equal("6000", g.Get("unlockPrice"));
		Assert.Contains("wlocks3", g.Shown);
		// 7000 minus the 6000 unlock and one clip purchase leaves 200, and the bullet text shows
		// 30/X.
		g.Do("ResponseWeaponsBtn UnlockBtn", "ResponseWeaponsBtn WeaponW4", "ResponseWeaponsBtn BuyBullet");
		Assert.DoesNotContain("wlocks3", g.Shown);
		Assert.Equal("30/X", g.Get("bulletCount"));
		Assert.Equal("200", g.Get("coins"));
		// With 200 coins left, the second clip purchase and the WeaponW5 unlock are both refused.
		g.Do("ResponseWeaponsBtn BuyBullet", "ResponseWeaponsBtn W_Next", "ResponseWeaponsBtn WeaponW5", "ResponseWeaponsBtn UnlockBtn");
		Assert.Equal(200, g.Coins);
		Assert.Contains("wlocks0", g.Shown);
		// The 30 clips appear in the round, and again in a new process that reads the same data
		// home.
		g.Do("ResponseStoreBtn PlayBtn");
		Assert.StartsWith("life 100, AK47 0 in magazine, 30 clips", g.Get("player"));
		using GameProcess again = new GameProcess(dataHome: g.DataHome);
		again.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn");
		Assert.StartsWith("life 100, AK47 0 in magazine, 30 clips", again.Get("player"));
		// Waiting a second before SwitchBtn lets the switch go through, and AWP2 keeps its own 2
		// clips.
		again.Do("wait 1", "ResponsePlayBtn SwitchBtn");
		Assert.Contains(", AWP2 0 in magazine, 2 clips", again.Get("player"));
	}

	/// <summary>
	/// Passes scene, then dataHome, to the constructor, reversing this helper's own parameter
	/// order; nulls go through as given. The two Play presses lead from the menu through the store
	/// page into a round.
	/// </summary>
	static GameProcess Round(string dataHome = null, string scene = null)
	{
		GameProcess g = new GameProcess(scene, dataHome);
		g.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn");
		return g;
	}

	/// <summary>
	/// Takes the screen's "sounds: " line, or an empty one if there is none, and drops that
	/// 8-character prefix. It keeps entries that start with the source and a space, and cuts any "
	/// x" count. For "sounds: MP7 Shoot x2, AWP2 boltpull" and MP7 it returns ["Shoot"]; with no
	/// sounds line it returns an empty array.
	/// </summary>
	static string[] Sounds(string screen, string source)
	{
		string line = screen.Split('\n').FirstOrDefault(l => l.StartsWith("sounds: ")) ?? "sounds: ";
		return line.Substring(8).Split(", ").Where(s => s.StartsWith(source + " ")).Select(s => s.Substring(source.Length + 1).Split(" x")[0]).ToArray();
	}

	[Fact]
	public void ARoundStartsWithThePlayScreenAndAWaveOfEnemies()
	{
		using GameProcess g = Round();
		// A round opens with an empty magazine and 10 clips (0/10), 5 medkits and full blood.
		// killCount 4 matches the four kills that the winning test later needs, and three enemies
		// stand on the field in wave 1.
		Assert.Equal(new[] { "playObj", "backObj", "switchObj", "nohideObj" }, g.Shown);
		Assert.Equal("0/10", g.Get("gunClip"));
		Assert.Equal("5", g.Get("medicalCount"));
		Assert.Equal("1800", g.Get("coinsCount"));
		Assert.Equal("1.00", g.Get("bloodValue"));
		Assert.Equal("10", g.Get("gCount"));
		Assert.Equal("4", g.Get("killCount"));
		Assert.Equal("Wave 1", g.Get("wave"));
		Assert.Equal(3, g.Enemies.Length);
	}

	[Fact]
	public void PlayButtonsReloadJumpSightCrouchAndSwitch()
	{
		using GameProcess g = Round();
		// Reload fills the magazine to 30 from one of the 10 clips.
		g.Do("ResponsePlayBtn ReloadBtn");
		Assert.Equal("30/9", g.Get("gunClip"));
		// 0.3 s into a jump the height is above zero, and a second later the player has landed.
		g.Do("ResponsePlayBtn JumpBtn", "wait 0.3");
		Assert.NotEqual("0.00", g.Get("player").Split("height ")[1].Split(',')[0]);
		g.Do("wait 1");
		Assert.Contains("height 0.00", g.Get("player"));
		// The sight narrows the view to 27.5 and hides the back and switch buttons.
		g.Do("ResponsePlayBtn SlightBtn");
		Assert.Contains("sight on, fov 27.5", g.Get("player"));
		Assert.Equal(new[] { "playObj", "nohideObj" }, g.Shown);
		g.Do("slider cameraFovS 0.2");
		Assert.Contains("fov 12.4", g.Get("player"));
		// Leaving the sight restores 60. After ShootBtn the player is crouching with hideObj
		// shown, and HideBtn ends the crouch.
		g.Do("ResponsePlayBtn SlightBtn", "ResponsePlayBtn ShootBtn");
		Assert.Contains("sight off, fov 60.0, crouching", g.Get("player"));
		Assert.Contains("hideObj", g.Shown);
		g.Do("ResponsePlayBtn HideBtn");
		Assert.DoesNotContain("crouching", g.Get("player"));
		// The sniper rifle starts at 0/2.
		g.Do("ResponsePlayBtn SwitchBtn");
		Assert.Contains(", AWP2 ", g.Get("player"));
		Assert.Equal("0/2", g.Get("gunClip"));
	}

	[Fact]
	public void SwitchingGoesMachineGunSniperPistolGrenadeOnceASecond()
	{
		using GameProcess g = Round(GameProcess.Saved("defensePower i 30000"));
		// Each pass waits a second before two quick presses, and only one switch happens. The guns
		// therefore cycle through four in turn and come back to MP7.
		foreach (string gun in new[] { "AWP2", "DESERTEAGLE", "BOMB", "MP7" })
		{
			g.Do("wait 1", "ResponsePlayBtn SwitchBtn", "ResponsePlayBtn SwitchBtn");
			Assert.Contains(", " + gun + " ", g.Get("player"));
		}
	}

	[Fact]
	public void PlayButtonsBuyClipsMedkitsAndGrenades()
	{
		using GameProcess g = Round(GameProcess.Saved("coinCount i 1000", "medical i 0"));
		g.Do("wait 0.6");
		// With no medkits, the medkit label turns red shortly after the round starts.
		Assert.Equal("red", g.Get("medicalSS"));
		// Five clips cost 400, taking the coins from 1000 to 600.
		g.Do("ResponsePlayBtn ClipBtn");
		Assert.Equal("0/15", g.Get("gunClip"));
		Assert.Equal("600", g.Get("coinsCount"));
		// Five medkits cost 300.
		g.Do("ResponsePlayBtn MedicalBtn");
		Assert.Equal("5", g.Get("medicalCount"));
		Assert.Equal("300", g.Get("coinsCount"));
		// The first grenade press only switches to the grenade. The second buys, raising gCount
		// from 10 to 15 for the last 300 coins.
		g.Do("ResponsePlayBtn GenageBtn");
		Assert.Contains(", BOMB ", g.Get("player"));
		g.Do("ResponsePlayBtn GenageBtn");
		Assert.Equal("15", g.Get("gCount"));
		Assert.Equal("0", g.Get("coinsCount"));
		// At zero coins the clip button changes nothing.
		g.Do("ResponsePlayBtn ClipBtn");
		Assert.Equal("0", g.Get("coinsCount"));
	}

	[Fact]
	public void AClipPurchaseTakesWhatTheCoinsAllow()
	{
		using GameProcess g = Round(GameProcess.Saved("coinCount i 250"));
		// 250 coins buy three clips at 80 each, and the 10 coins left can't pay for a fourth.
		g.Do("ResponsePlayBtn ClipBtn");
		Assert.Equal("0/13", g.Get("gunClip"));
		Assert.Equal("10", g.Get("coinsCount"));
		Assert.Equal("+3/-240 coins", g.Get("enemyMsg"));
	}

	[Fact]
	public void AMedkitHealsFortyUpToFullLifeAndIsKeptAtFullLife()
	{
		using GameProcess g = Round();
		// At full life the medkit is not used.
		g.Do("ResponsePlayBtn MedicalBtn");
		Assert.Equal("5", g.Get("medicalCount"));
		g.Do("wait 1.5");
		// Substring(5) skips "life " before the number is parsed.
		float life = float.Parse(g.Get("player").Split(',')[0].Substring(5), System.Globalization.CultureInfo.InvariantCulture);
		Assert.InRange(life, 1, 99);
		g.Do("ResponsePlayBtn MedicalBtn");
		Assert.Equal("4", g.Get("medicalCount"));
		// The expected life is min(100, life + 40) in the game's text format: for example, 72.5
		// becomes "100" and 40 becomes "80".
		Assert.StartsWith("life " + Math.Min(100, life + 40).ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + ",", g.Get("player"));
	}

	[Fact]
	public void BackToTheMenuRemovesTheEnemiesAndSavesTheAmmo()
	{
		using GameProcess g = Round();
		// Two shots fire in 0.6 s, leaving 28 in the magazine.
		g.Do("ResponsePlayBtn ReloadBtn", "fire", "wait 0.6", "fire off");
		Assert.Equal("28/9", g.Get("gunClip"));
		Assert.Contains("[phone] show an ad", g.Do("ResponsePlayBtn BackBtn"));
		Assert.Equal(new[] { "menuObj", "mapObjs0", "mapObjs1", "unlocks1" }, g.Shown);
		g.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn");
		Assert.Equal(3, g.Enemies.Length);
		using GameProcess again = Round(g.DataHome);
		Assert.Equal("28/9", again.Get("gunClip"));
	}

	[Fact]
	public void EnemiesMoveFireReloadAndKillThePlayer()
	{
		using GameProcess g = Round(GameProcess.Saved("defensePower i 30000"));
		// Split(", ", 2) keeps everything after each enemy line's first field for the comparison.
		string[] before = g.Enemies;
		string screen = g.Do("wait 8");
		// Bearing and distance: one at least has moved.
		Assert.NotEqual(before.Select(e => e.Split(", ", 2)[1]), g.Enemies.Select(e => e.Split(", ", 2)[1]));
		// Within 8 seconds the enemies fire and reload, and they wound the player despite the
		// strong defense.
		Assert.Contains("Shoot", Sounds(screen, "Gangster(Clone)"));
		Assert.Contains("clipin", Sounds(screen, "Gangster(Clone)"));
		Assert.DoesNotContain("life 100,", g.Get("player"));
		// Another 30 seconds ends the round in failure, with life and blood both at zero.
		g.Do("wait 30");
		Assert.Equal("YOU FAIL!", g.Get("result"));
		Assert.StartsWith("life 0,", g.Get("player"));
		Assert.Equal("0.00", g.Get("bloodValue"));
	}

	[Fact]
	public void ThePlayerKillsEveryWaveAndWins()
	{
		// A strong defense keeps the player alive through both waves.
		using GameProcess g = Round(GameProcess.Saved("defensePower i 30000"));
		g.Do("ResponsePlayBtn ReloadBtn");
		bool blood = false, wave2 = false;
		// Up to 60 half-second bursts (30 s of game time) run until a result appears. The loop
		// records whether enemy blood was ever shown and whether wave 2 began.
		for (int i = 0; i < 60 && g.Get("result") == null; i++)
		{
			g.Aim();
			g.Do("fire", "wait 0.5");
			blood |= g.Get("enemyBlood") != null;
			wave2 |= g.Get("wave") == "Wave 2";
			// Each kill message pays 13 or 16 coins, with an optional headshot prefix.
			if (g.Get("enemyMsg") != null) Assert.Matches(@"^(Headshot! )?\+1[36] coins$", g.Get("enemyMsg"));
		}
		g.Do("wait 2.5");
		Assert.True(blood && wave2);
		Assert.Equal("YOU WIN!", g.Get("result"));
		Assert.Equal("4", g.Get("kills"));
		Assert.Equal("0", g.Get("killCount"));
		// The coin total asserts 16 per kill over the 4 kills: 1800 + 64.
		Assert.Equal(1800 + 4 * 16, g.Coins);
		Assert.NotEqual("0", g.Get("headShots"));
	}

	[Fact]
	public void GameOverShowsTheResultAsksForARatingAtMostThreeTimesThenAnAd()
	{
		using GameProcess g = Round(GameProcess.Saved("rateCount i 2"));
		string screen = "";
		// Half-second steps continue until the round fails, keeping only the last step's output,
		// which is where the rating request appears.
		for (int i = 0; i < 60 && g.Get("result") == null; i++) screen = g.Do("wait 0.5");
		Assert.Equal("YOU FAIL!", g.Get("result"));
		Assert.Equal("0", g.Get("kills"));
		Assert.Equal("0", g.Get("headShots"));
		Assert.Contains("[phone] ask for a rating", screen);
		// The ad comes 1.5 s after the rating request, not together with it.
		Assert.DoesNotContain("[phone] show an ad", screen);
		Assert.Contains("[phone] show an ad", g.Do("wait 1.5"));
		// Restart clears the game-over panel and brings back full life and three enemies.
		g.Do("ResponseGameOverBtn RestartBtn");
		Assert.DoesNotContain("gameOverObj", g.Shown);
		Assert.StartsWith("life 100,", g.Get("player"));
		Assert.Equal(3, g.Enemies.Length);
		screen = g.Do("wait 30");
		Assert.Equal("YOU FAIL!", g.Get("result"));
		// Starting from a saved rateCount of 2, one rating request is made and the next failure
		// makes none, which fits a limit of three.
		Assert.DoesNotContain("[phone] ask for a rating", screen);
		g.Do("ResponseGameOverBtn ShopBtn");
		// The shop button after a failure leads to one of two states, and the play screen is
		// hidden.
		Assert.Contains(g.Get("state").Split(' ')[0], new[] { "GAMESWITCHWEAPONS", "GAMESETTING" });
		Assert.DoesNotContain("playObj", g.Shown);
	}

	[Fact]
	public void TouchShowsTheJoystickTurnsTheViewAndLetsGoOfFire()
	{
		using GameProcess g = Round(GameProcess.Saved("defensePower i 30000"));
		// A touch at (100, 100) places the joystick and its background under the finger until the
		// touch is lifted.
		g.Do("touch 1 down 100 100");
		Assert.Equal("(100, 100)", g.Get("joyStick at"));
		Assert.Equal("(100, 100)", g.Get("joyStickBg at"));
		g.Do("touch 1 up 100 100");
		Assert.Null(g.Get("joyStick at"));
		// Sensitivity 0.18 at field of view 60: 100 pixels turn 18 degrees.
		g.Do("touch 2 down 500 240", "touch 2 move 600 240", "touch 2 up 600 240");
		Assert.Contains("turned 18.0, tilted 0.0", g.Get("player"));
		// In the sight (field of view 27.5) the same drag turns less.
		g.Do("ResponsePlayBtn SlightBtn", "touch 2 down 500 240", "touch 2 move 400 300", "touch 2 up 400 300");
		Assert.Contains("turned 9.8, tilted -5.0", g.Get("player"));
		g.Do("fire");
		Assert.Contains("firing", g.Get("player"));
		// A tap elsewhere while firing stops the fire.
		g.Do("touch 3 down 600 300", "touch 3 up 600 300");
		Assert.DoesNotContain("firing", g.Get("player"));
	}

	[Fact]
	public void TheBackKeyDoesWhatEachScreensBackButtonDoes()
	{
		using GameProcess g = new GameProcess();
		// Escape on the menu asks whether to exit, and on the settings page it returns to the
		// menu.
		Assert.Contains("[phone] ask whether to exit", g.Do("key Escape"));
		g.Do("MenuBtnResponse SettingBtn", "key Escape");
		Assert.Equal("GAMEMENU", g.Get("state").Split(' ')[0]);
		g.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn");
		// In a round, Escape shows an ad and returns to the menu. After a failed round it leads to
		// the same two possible states as the game-over shop button.
		Assert.Contains("[phone] show an ad", g.Do("key Escape"));
		Assert.Equal(new[] { "menuObj", "mapObjs0", "mapObjs1", "unlocks1" }, g.Shown);
		g.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn", "wait 30", "key Escape");
		Assert.Contains(g.Get("state").Split(' ')[0], new[] { "GAMESWITCHWEAPONS", "GAMESETTING" });
	}

	[Fact]
	public void WeaponSoundsPlayInTheirOrder()
	{
		using GameProcess g = Round(GameProcess.Saved("defensePower i 30000"));
		g.Do("ResponsePlayBtn ReloadBtn");
		// The MP7 reload plays four sounds over 4 seconds. The AWP2 reload plays three, and after
		// a sniper shot its bolt is pulled again within 0.6 s.
		Assert.Equal(new[] { "forearm", "clipout", "clipin", "boltslap" }, Sounds(g.Do("wait 4"), "MP7"));
		Assert.Equal(new[] { "Shoot" }, Sounds(g.Do("fire"), "MP7"));
		g.Do("fire off", "ResponsePlayBtn SwitchBtn", "ResponsePlayBtn ReloadBtn");
		Assert.Equal(new[] { "clipout", "clipin", "boltpull" }, Sounds(g.Do("wait 3"), "AWP2"));
		Assert.Equal(new[] { "Shoot" }, Sounds(g.Do("fire"), "AWP2"));
		string screen = g.Do("fire off", "wait 0.6");
		Assert.Equal(new[] { "boltpull" }, Sounds(screen, "AWP2"));
		Assert.Contains("Shoot", Sounds(screen, "Gangster(Clone)"));
	}

	[Fact]
	public void TheSniperScreensRunTheMenuStorePagesAndARound()
	{
		using GameProcess g = new GameProcess("Sniper", GameProcess.Saved("defensePower i 30000", "sensitivityValue f 0.08"));
		Assert.Equal(new[] { "menuObj" }, g.Shown);
		g.Do("MenuBtnResponse PlayBtn");
		Assert.Equal(new[] { "storeObj", "levelObj", "mapSelected" }, g.Shown);
		Assert.Equal("mapss0", g.Get("mapSelected on"));
		g.Do("ResponseStoreBtn Map3Btn");
		Assert.Equal("mapss2", g.Get("mapSelected on"));
		g.Do("ResponseStoreBtn CoinsBtn");
		Assert.Equal(new[] { "storeObj", "shopObj" }, g.Shown);
		g.Do("ResponseStoreBtn SettingsBtn");
		Assert.Equal(("0.05", "Adjust Sensitivity:0.08"), (g.Get("sensitivity"), g.Get("sensitivityLabel")));
		Assert.Equal("0.00", g.Get("intelligentUISlider"));
		g.Do("ResponseStoreBtn WeaponsBtn");
		Assert.Contains("weaponObj", g.Shown);
		g.Do("ResponseStoreBtn PlayBtn");
		// The help panel shows at the start of the round and is gone after 6 seconds; 40 more
		// seconds end the round in failure.
		Assert.Contains("descObj", g.Shown);
		Assert.Equal("100/100", g.Get("bloodV"));
		Assert.Equal(3, g.Enemies.Length);
		g.Do("wait 6");
		Assert.DoesNotContain("descObj", g.Shown);
		g.Do("wait 40");
		Assert.Equal("YOU FAIL!", g.Get("result"));
		Assert.Contains("gameOverObj", g.Shown);
	}

	[Fact]
	public void TheSniperHelpPanelStaysHiddenAfterThreeRounds()
	{
		using GameProcess g = Round(GameProcess.Saved("descCount i 3"), "Sniper");
		Assert.DoesNotContain("descObj", g.Shown);
	}
}
