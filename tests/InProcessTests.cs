/*
 * Tests settings storage, coin purchases, the Messenger's event rules and enemy quota counters
 * inside the test process itself. Each test points XDG_DATA_HOME at one temp folder, so saved data
 * lands in the file GameProcess.SavedFile names, and static game state carries across tests unless
 * a test resets it.
 */
using System;
using System.IO;
using Xunit;

/// <summary>SettingR, GameData's Buy, the Messenger, and the enemies' shared state quotas in a loaded scene.</summary>
public class InProcessTests
{
	/// <summary>
	/// Static, so every test in the class shares this folder and can read prefs another test saved.
	/// </summary>
	static readonly string home = Directory.CreateTempSubdirectory("game").FullName;

	public InProcessTests()
	{
		// xUnit builds a new instance per test, so this runs before each test body.
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
	}

	[Fact]
	public void SettingRSavesSoundAndSensitivityAndReadsThemBack()
	{
		SettingR setting = new SettingR();
		setting.initSetting();
		Assert.True(setting.isSound());
		Assert.Equal(0.35f, setting.getSensitivityValue());
		setting.setSound(false);
		setting.setSensitivityValue(0.6f);
		setting.saveSetting();
		// A fresh object shows the values come back from the saved file, not from memory.
		SettingR again = new SettingR();
		again.initSetting();
		Assert.False(again.isSound());
		Assert.Equal(0.6f, again.getSensitivityValue());
		Assert.Contains("S.sound\tb\tFalse", File.ReadAllText(GameProcess.SavedFile(home)));
	}

	[Theory]
	[InlineData("3", 3, 1620)]
	[InlineData("x", 0, 1800)]
	[InlineData("0", 0, 1800)]
	[InlineData("31", 0, 1800)]
	public void BuySpendsCoinsOnlyOnAPositiveCountTheyCover(string count, int bought, int left)
	{
		// Worked case: 1800 coins at 60 each; "3" costs 180 and leaves 1620, while "31" would cost
		// 1860, more than held, so nothing is bought.
		GameData.saveCoinCount(1800);
		Assert.Equal(bought, GameData.Buy(count, 60));
		Assert.Equal(left, GameData.coinCount);
	}

	[Fact]
	public void TheMessengerKeepsOneSignatureAnEventAndSkipsAnEventWithNoListener()
	{
		int heard = 0;
		// This first listener fixes the event's signature as one int argument.
		Messenger<int>.AddListener("test.count", n => heard += n);
		Assert.Equal("ListenerException", Assert.ThrowsAny<Exception>(() => Messenger<string>.AddListener("test.count", s => { })).GetType().Name);
		Assert.Equal("BroadcastException", Assert.ThrowsAny<Exception>(() => Messenger.Broadcast("test.count")).GetType().Name);
		Messenger<int>.Broadcast("test.count", 2);
		Assert.Equal(2, heard);
		// Without REQUIRE_LISTENER, a broadcast to an event with no listener passes without an
		// exception.
		Messenger<string, int, bool>.Broadcast("test.nobody", "a", 1, true);
		Assert.Equal("BroadcastException", Assert.ThrowsAny<Exception>(() => Messenger.Broadcast("test.nobody", MessengerMode.REQUIRE_LISTENER)).GetType().Name);
		Assert.Equal("ListenerException", Assert.ThrowsAny<Exception>(() => Messenger.RemoveListener("test.nobody", () => { })).GetType().Name);
	}

	[Fact]
	public void RemovingTheLastListenerForgetsTheEvent()
	{
		Callback handler = () => { };
		Messenger.AddListener("test.once", handler);
		Messenger.RemoveListener("test.once", handler);
		Assert.Equal("BroadcastException", Assert.ThrowsAny<Exception>(() => Messenger.Broadcast("test.once", MessengerMode.REQUIRE_LISTENER)).GetType().Name);
		// Succeeds only because removing the last listener dropped the recorded no-argument
		// signature.
		Messenger<int>.AddListener("test.once", n => { });
	}

	[Theory]
	[InlineData(GangsterStateCS.Idle, 0, 0, 0)]
	[InlineData(GangsterStateCS.Hide, 0, 1, 0)]
	[InlineData(GangsterStateCS.RandomWalk, 0, 0, 1)]
	[InlineData(GangsterStateCS.FindingPlayer, 1, 0, 0)]
	public void AnEnemyShotDeadFreesTheQuotaSlotItHeld(GangsterStateCS state, int fighting, int hide, int walk)
	{
		SceneBuilder.Load(false);
		Messenger<string>.Broadcast("MenuBtnResponse", "PlayBtn");
		Messenger<string>.Broadcast("ResponseStoreBtn", "PlayBtn");
		UnityEngine.Scene.Frame();
		GangsterCS enemy = UnityEngine.GameObject.FindGameObjectsWithTag("Gangsters")[0].GetComponent<GangsterCS>();
		// The counters are static, so they are cleared, then each row sets the one matching its
		// state; Idle holds none.
		GangsterCS.ResetGangster();
		enemy.gState = state;
		GangsterCS.hasFightingGCount = fighting;
		GangsterCS.hasHideGCount = hide;
		GangsterCS.hasRandomWalkGCount = walk;
		GameData.curSelectedGun = 1;
		enemy.SendMessage("ApplyDamage", true);
		Assert.Equal(GangsterStateCS.Die, enemy.gState);
		Assert.Equal((0, 0, 0), (GangsterCS.hasFightingGCount, GangsterCS.hasHideGCount, GangsterCS.hasRandomWalkGCount));
	}
}
