using System;
using System.IO;
using Xunit;

/// <summary>The parts that need no scene: SettingR, GameData's Buy and the Messenger.</summary>
public class InProcessTests
{
	static readonly string home = Directory.CreateTempSubdirectory("game").FullName;

	public InProcessTests()
	{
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
		GameData.saveCoinCount(1800);
		Assert.Equal(bought, GameData.Buy(count, 60));
		Assert.Equal(left, GameData.coinCount);
	}

	[Fact]
	public void TheMessengerKeepsOneSignatureAnEventAndSkipsAnEventWithNoListener()
	{
		int heard = 0;
		Messenger<int>.AddListener("test.count", n => heard += n);
		Assert.Equal("ListenerException", Assert.ThrowsAny<Exception>(() => Messenger<string>.AddListener("test.count", s => { })).GetType().Name);
		Assert.Equal("BroadcastException", Assert.ThrowsAny<Exception>(() => Messenger.Broadcast("test.count")).GetType().Name);
		Messenger<int>.Broadcast("test.count", 2);
		Assert.Equal(2, heard);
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
		Messenger<int>.AddListener("test.once", n => { });
	}
}
