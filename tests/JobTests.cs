using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, through the scene the program builds and the commands a player types.</summary>
public class JobTests
{
	static long HoursAgo(int hours)
	{
		// The game's own clock: local time counted as milliseconds since 1970.
		return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds - hours * 3600000L;
	}

	[Fact]
	public void LaunchCreatesSavedDataAndShowsTheMenu()
	{
		using GameProcess g = new GameProcess();
		Assert.Equal(new[] { "menuObj", "mapObjs0", "mapObjs1", "unlocks1" }, g.Shown);
		Assert.Equal("1800", g.Get("coins"));
		Assert.Equal("$8000", g.Get("priceText1"));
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
		g.Do("MenuBtnResponse PreBtn");
		Assert.Equal(new[] { "menuObj", "mapObjs4", "mapObjs5", "unlocks0", "unlocks1" }, g.Shown);
		g.Do("MenuBtnResponse NextBtn", "MenuBtnResponse MapBtn2");
		Assert.Equal(1000, g.Coins);
		Assert.Equal("cyan", g.Get("mapObjs1"));
		Assert.DoesNotContain("unlocks1", g.Shown);
		g.Do("MenuBtnResponse NextBtn", "MenuBtnResponse MapBtn3");
		Assert.Equal(1000, g.Coins);
		Assert.Null(g.Get("mapObjs2"));
		Assert.Contains("unlocks0", g.Shown);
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
		string said = string.Join("\n", new[] {
			"MenuBtnResponse ShareBtn", "MenuBtnResponse RateBtn", "MenuBtnResponse ProGameBtn", "MenuBtnResponse MoreBtn",
			"MenuBtnResponse ExitBtn", "MenuBtnResponse CoinsBtn", "ResponseStoreBtn FreeCoinsBtnShop", "ResponseStoreBtn PayCoinsBtnShop",
			"ResponseStoreBtn WeaponsBtn", "ResponseWeaponsBtn IabCoinsBtn", "ResponseWeaponsBtn MoreBtn" }.Select(c => g.Do(c)));
		foreach (string line in new[] { "share the game", "ask for a rating", "open the pro game's store page", "ask whether to exit",
			"open the Tapjoy free-coins offers", "open the coin purchase page: not paid", "open the in-app billing list: not paid" })
			Assert.Contains("[phone] " + line, said);
		Assert.Equal(3, said.Split('\n').Count(l => l.StartsWith("[phone] show ") && l.EndsWith(" ad")));
		Assert.Equal(1800, g.Coins);
	}

	[Fact]
	public void StorePagesSaveTheEnemyCountAndSetTheSliders()
	{
		using GameProcess g = new GameProcess();
		g.Do("MenuBtnResponse CoinsBtn");
		Assert.Equal(new[] { "storeObj", "shopObj", "iabObj" }, g.Shown);
		g.Do("ResponseStoreBtn SettingsBtn", "ResponseStoreBtn TAdd");
		Assert.Equal(new[] { "storeObj", "settingObj" }, g.Shown);
		Assert.Equal("5", g.Get("gCount"));
		g.Do("slider sensitivity 0.5", "slider intelligentUISlider 0.5");
		Assert.Equal("Adjust Sensitivity:0.53", g.Get("sensitivityLabel"));
		Assert.Equal("Terrorist Intelligent:51", g.Get("intelligent"));
		g.Do("ResponseStoreBtn WeaponsBtn");
		Assert.Contains("weaponObj", g.Shown);
		Assert.Contains("[phone] show a", g.Do("ResponseStoreBtn BackBtn"));
		Assert.Equal(new[] { "menuObj", "mapObjs0", "mapObjs1", "unlocks1" }, g.Shown);
		using GameProcess again = new GameProcess(dataHome: g.DataHome);
		again.Do("MenuBtnResponse SettingBtn");
		Assert.Equal("5", again.Get("gCount"));
	}

	[Theory]
	[InlineData(2, "TReduce")]
	[InlineData(100, "TAdd")]
	public void TheEnemyCountStaysFromTwoToHundred(int count, string button)
	{
		using GameProcess g = new GameProcess(dataHome: GameProcess.Saved("GCountCustomMode i " + count));
		g.Do("MenuBtnResponse SettingBtn", "ResponseStoreBtn " + button);
		Assert.Equal(count.ToString(), g.Get("gCount"));
	}

	[Fact]
	public void WeaponsPageEquipsOwnedGunsBuysClipsAndUnlocks()
	{
		using GameProcess g = new GameProcess(dataHome: GameProcess.Saved("coinCount i 7000"));
		g.Do("MenuBtnResponse PlayBtn", "ResponseWeaponsBtn W_Pre");
		Assert.Contains("weaponsObjs12", g.Shown);
		g.Do("ResponseWeaponsBtn W_Next", "ResponseWeaponsBtn WeaponW3");
		Assert.Equal("weaponsObjs2", g.Get("selectedKK on"));
		g.Do("ResponseWeaponsBtn WeaponW4");
		Assert.Equal("6000", g.Get("unlockPrice"));
		Assert.Contains("wlocks3", g.Shown);
		g.Do("ResponseWeaponsBtn UnlockBtn", "ResponseWeaponsBtn WeaponW4", "ResponseWeaponsBtn BuyBullet");
		Assert.DoesNotContain("wlocks3", g.Shown);
		Assert.Equal("30/X", g.Get("bulletCount"));
		Assert.Equal("200", g.Get("coins"));
		g.Do("ResponseWeaponsBtn BuyBullet", "ResponseWeaponsBtn W_Next", "ResponseWeaponsBtn WeaponW5", "ResponseWeaponsBtn UnlockBtn");
		Assert.Equal(200, g.Coins);
		Assert.Contains("wlocks0", g.Shown);
		using GameProcess again = new GameProcess(dataHome: g.DataHome);
		again.Do("MenuBtnResponse PlayBtn", "ResponseStoreBtn PlayBtn");
		Assert.StartsWith("life 100, AK47 0 in magazine, 30 clips", again.Get("player"));
		again.Do("wait 1", "ResponsePlayBtn SwitchBtn");
		Assert.Contains(", AWP2 0 in magazine, 2 clips", again.Get("player"));
	}
}
