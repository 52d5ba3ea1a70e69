using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	readonly List<string> calls = new List<string>();
	readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	public MenuTests()
	{
		Application.logMessageReceived += Call;
	}

	/// <summary>
	/// SDK calls reach the log as "Android: &lt;call&gt;". Substring(9) drops that nine-character
	/// prefix.
	/// </summary>
	void Call(string t, string s, LogType type) { if (t.StartsWith("Android: ")) calls.Add(t.Substring(9)); }
	/// <summary>
	/// The event is static, so the handler must come off, or it would keep collecting calls made in
	/// later tests.
	/// </summary>
	public override void Dispose() { Application.logMessageReceived -= Call; base.Dispose(); }

	static int Coins { get { return PlayerPrefs.GetInt("Coin"); } }
	/// <summary>
	/// Music is the one looping source; effects never loop.
	/// </summary>
	static AudioSource Music { get { return Find<ZSound>().haveSource.Find(s => s.loop); } }
	static bool FxPlaying(string clip) { return Find<ZSound>().haveSource.Exists(s => !s.loop && s.isPlaying && s.clip.name == clip); }
	static float Z { get { return Obj("Player").transform.position.z; } }
	static void Flags(string v) { foreach (string m in new[] { "get_Show_Video_Button", "get_Show_Cm_Button", "get_Show_Hb_Button" }) Environment.SetEnvironmentVariable(m, v); }
	static bool[] Buttons() { return new[] { "ButtonVideoOpen", "ButtonCommentOpen", "ButtonHongbaoOpen", "ButtonXinshouOpen" }.Select(Shown).ToArray(); }

	// Active looks of shop item i (shop 0 characters, 1 boards): Locked/Owned/Selected, then Lock.
	static string Look(int shop, int i)
	{
		ZItem z = Find<GameMain>().showObject[shop].showObject[i];
		return string.Join(",", z.object_State.Append(z.object_Lock).Where(g => g.activeSelf).Select(g => g.name));
	}

	[Fact]
	public void MenuShowsCoinsMusicAndSdkButtons()
	{
		Start(() => PlayerPrefs.SetInt("Coin", 1234));
		// At start only the starter pack button shows. The other three appear once the SDK flags
		// have been read, about a second in.
		Assert.Equal(new[] { false, false, false, true }, Buttons());
		Do("wait 1");
		Assert.Equal("1234", Label("menu_Gold"));
		Assert.True(Music.isPlaying);
		Assert.Equal("game_bgm", Music.clip.name);
		Assert.Subset(new HashSet<string>(calls), new HashSet<string> { "in_Maps_Screen()", "get_NoTest()", "get_NoTest_BL()", "get_Show_Video_Button()", "get_Show_Cm_Button()", "get_Show_Hb_Button()" });
		Assert.Equal(new[] { true, true, true, true }, Buttons());
	}

	[Fact]
	public void SdkFlagsOffAndBoughtPackHideButtons()
	{
		Flags("0");
		Start(() =>
		{
			foreach (string k in new[] { "videoAppear", "commentAppear", "hongbaoAppear" }) PlayerPrefs.SetInt(k, 1);
			PlayerPrefsExtend.SetIntArray("TheRecordNumber", new[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 });
		});
		// The three buttons show until the flags come back as "0". Entry 1 of TheRecordNumber
		// marks the starter pack as bought, so its button stays hidden.
		Assert.Equal(new[] { true, true, true, false }, Buttons());
		Do("wait 1");
		Assert.Equal(new[] { false, false, false, false }, Buttons());
		Assert.True(Music.isPlaying);
		Assert.Contains(Music.clip.name, new[] { "bg", "game_bgm" });
	}

	[Fact]
	public void ShopBuysSelectsAndBrowsesCharacters()
	{
		Start(() => PlayerPrefs.SetInt("Coin", 1500));
		Do("click ButtonSelectPlayerOpen");
		Assert.Equal("Locked,Lock", Look(0, 1));
		Assert.Equal("Selected", Look(0, 0));
		Do("swipe left", "click SelectPlayer1");
		// Character 1 costs 1000: 1500 − 1000 = 500.
		Assert.Equal(500, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("select_Player"));
		// Characters 0 and 1 are now owned.
		Assert.StartsWith("110000", PlayerPrefs.GetString("shop_Player"));
		Assert.True(Find<PlayerChange>().showPlayer[1].activeSelf);
		Assert.Equal("Selected", Look(0, 1));
		Assert.Equal("Owned", Look(0, 0));
		Do("swipe left", "click SelectPlayer2");
		// With 500 coins, character 2 cannot be bought, so the coins, the selection and its lock
		// stay as they were.
		Assert.True(Shown("panel_Prompt"));
		Assert.Equal(500, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("select_Player"));
		Assert.Equal("Locked,Lock", Look(0, 2));
		Do("click Button_Pay");
		Assert.True(Shown("panelShop"));
		Assert.False(Shown("panel_Prompt"));
		Do("click ButtonShopClose", "swipe right", "swipe right", "swipe right", "click SelectPlayer0");
		Assert.Equal(500, Coins);
		Assert.Equal(0, PlayerPrefs.GetInt("select_Player"));
		Assert.Equal("Owned", Look(0, 1));
		Do("swipe left", "click SelectPlayer1", "click ButtonSelectPlayerClose", "click ButtonStartGame", "wait 0.2");
		Assert.True(Find<PlayerChange>().showPlayer[1].GetComponent<Animation>()["Start"].time > 0);
	}

	[Fact]
	public void BoardBoughtWithCoinsIsKeptAfterRestart()
	{
		Start(() => { Engine.PrefsFile = file; PlayerPrefs.SetInt("Coin", 100); });
		Do("click ButtonSelectSkateboardOpen", "swipe left", "click SelectSkateboard1");
		Assert.Equal(0, Coins);
		Assert.True(Shown("Board1"));
		Do("swipe left", "click SelectSkateboard2");
		Assert.True(Shown("panel_Prompt"));
		Assert.True(Shown("Board1"));
		// A second start with the same file and no coins set shows the board was saved.
		Start(() => Engine.PrefsFile = file);
		Do("click ButtonSelectSkateboardOpen");
		Assert.True(Shown("Board1"));
		Assert.Equal("Selected", Look(1, 1));
		Assert.Equal("Owned", Look(1, 0));
		Assert.Equal("Locked,Lock", Look(1, 2));
		File.Delete(file);
	}

	[Fact]
	public void PauseContinueCloseAndMenu()
	{
		Start();
		ClearTrack();
		Do("click ButtonStartGame", "wait 1", "click ButtonStop");
		float z = Z;
		Assert.True(Shown("panelStop"));
		Assert.Equal(0, Time.timeScale);
		Do("wait 1", "click ButtonContinue");
		Assert.False(Shown("panelStop"));
		Assert.Equal("3", Label("label_Time"));
		Do("wait 1");
		Assert.Equal("2", Label("label_Time"));
		Do("wait 1");
		Assert.Equal("1", Label("label_Time"));
		// The player does not move during the 3-2-1 countdown, only after it.
		Assert.Equal(z, Z);
		Do("wait 1");
		Assert.False(Shown("panel_Continue"));
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.5");
		Assert.True(Z > z + 1);
		Do("click ButtonStop", "click ButtonStopClose");
		Assert.False(Shown("panelStop"));
		Assert.Equal(1, Time.timeScale);
		Do("click ButtonStop", "click ButtonMenu", "wait 0.1");
		Assert.True(Shown("panelMenu"));
		Assert.False(Shown("panelGame"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, GameMain.GameState);
		// A return to the menu puts the player back at height about 1 and z 0.
		Assert.Equal(1, Obj("Player").transform.position.y, 1);
		Assert.Equal(0, Z);
	}

	[Fact]
	public void SoundSwitchMutesAndIsKeptAfterRestart()
	{
		Start(() => Engine.PrefsFile = file);
		Do("click ButtonOptationOpen");
		Assert.True(Music.isPlaying);
		Assert.True(FxPlaying("Button"));
		Assert.True(Shown("SoundOn") && !Shown("SoundOff"));
		Do("click Button_ChangeSoundState");
		Assert.False(Music.isPlaying);
		Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("bgState") + PlayerPrefs.GetInt("fxState"));
		Do("click ButtonOptationClose");
		Assert.False(FxPlaying("Button"));
		Start(() => Engine.PrefsFile = file);
		Do("click ButtonOptationOpen");
		Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
		Assert.False(Music.isPlaying);
		Do("click Button_ChangeSoundState");
		Assert.True(Music.isPlaying);
		Assert.True(Shown("SoundOn"));
		Do("click ButtonOptationClose");
		Assert.True(FxPlaying("Button"));
		File.Delete(file);
	}

	[Fact]
	public void EffectsOverlapOneMusicPlaysAndTheSwitchesActApart()
	{
		Start();
		ZSound sound = Find<ZSound>();
		Do("key A", "click ButtonOptationOpen");
		Assert.True(FxPlaying("prop") && FxPlaying("Button"));
		sound.PlaySound("bg", true, SourceType.Bg, "Sound/");
		// Playing a second music clip replaces the first, so exactly one looping source remains.
		Assert.Single(sound.haveSource, s => s.loop);
		Assert.True(Music.isPlaying);
		Assert.Equal("bg", Music.clip.name);
		// A clip that cannot be found must not throw.
		sound.PlaySound("missing", false, SourceType.Fx, "Sound/");
		sound.StopSound("bg");
		Assert.False(Music.isPlaying);
		sound.PlaySound("bg");
		Assert.True(Music.isPlaying);
		// Music stays off under the music switch alone, whatever the effects switch says.
		sound.SetSourceState(SourceType.Bg, 0);
		sound.SetSourceState(SourceType.Fx, 1);
		Assert.False(Music.isPlaying);
	}

	[Fact]
	public void SdkRewardsStarterPackGiftCodeAndInfo()
	{
		Start();
		Do("wait 0.5", "click ButtonVideoOpen", "wait 0.1");
		// The video gives 50 coins and the comment 500. The starter pack adds 300 only once the
		// pay callback arrives: 550 + 300 = 850.
		Assert.Equal(50, Coins);
		Do("click ButtonCommentOpen", "wait 0.1");
		Assert.Equal(550, Coins);
		Do("click ButtonXinshouOpen", "click ButtonXinshouGet", "wait 0.1");
		Assert.Contains("SDKPay(1, 6)", calls);
		Assert.True(Shown("panelMenu") && Shown("ButtonXinshouOpen"));
		Assert.Equal(550, Coins);
		Find<Service>().GetPayCallback("true");
		Do("wait 0.1");
		Assert.Equal("850", Label("menu_Gold"));
		Assert.False(Shown("ButtonXinshouOpen"));
		Assert.Equal(1, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[1]);
		Do("click ButtonCdkeyOpen", "wait 0.1", "click ButtonMoreGameOpen");
		Assert.Contains("show_Ex_Dialog()", calls);
		// The gift code button opens the dialog without asking for a code.
		Assert.DoesNotContain("get_Ex_ID()", calls);
		Assert.Contains("JD_MoreGame()", calls);
		Assert.Equal(850, Coins);
		Do("click ButtonInfoOpen");
		Assert.True(Shown("panel_Info") && !Shown("panelMenu"));
		Do("click ButtonInfoClose");
		Assert.True(Shown("panelMenu") && !Shown("panel_Info"));
	}

	[Theory]
	[InlineData("Pay8", 750)]
	[InlineData("Pay10", 4500)]
	[InlineData("Pay15", 18000)]
	[InlineData("Pay20", 50000)]
	[InlineData("Pay29", 120000)]
	public void CoinPackPaysOnlyWhenBillingConfirms(string pack, int coins)
	{
		Start(() => PlayerPrefs.SetInt("Coin", 10));
		Do("click ButtonShopOpen", "click " + pack, "wait 0.1");
		Assert.Equal(10, Coins);
		// A second confirmation must not pay again, so coins rise by the pack amount once.
		Find<Service>().GetPayCallback("true");
		Find<Service>().GetPayCallback("true");
		Assert.Equal(10 + coins, Coins);
	}

	[Theory]
	[InlineData("1", 100, 1)]
	[InlineData("2", 0, 2)]
	[InlineData("3", 0, 3)]
	[InlineData("4", 200, 1)]
	[InlineData("5", 200, 2)]
	[InlineData("6", 0, 4)]
	public void GiftCodeRewards(string id, int coins, int items)
	{
		Start();
		Find<Service>().GetEx_ID(id);
		Do("wait 0.1");
		Assert.Equal(coins + "", Label("menu_Gold"));
		foreach (string l in new[] { "Item1", "Item2", "Item3" }) Assert.Equal(items + "", Label(l));
	}

	[Fact]
	public void BackKeyOpensRedPacketsExitsOrPauses()
	{
		Start();
		// With red packets on, the back key opens them, and the exit call comes only when the
		// panel is closed.
		Do("wait 0.5", "back");
		Assert.True(Shown("panel_Hongbao") && !Shown("panelMenu"));
		Assert.DoesNotContain("gameExit()", calls);
		Do("click ButtonHongbaoClose");
		Assert.Contains("gameExit()", calls);
		Environment.SetEnvironmentVariable("get_Show_Hb_Button", "0");
		calls.Clear();
		Start();
		Do("wait 0.5", "back");
		Assert.False(Shown("panel_Hongbao"));
		Assert.Contains("gameExit()", calls);
		ClearTrack();
		// During a run the back key pauses and asks for an interstitial ad.
		Do("click ButtonStartGame", "wait 1", "back");
		Assert.True(Shown("panelStop"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("show_Inter_Ad()", calls);
	}

	[Theory]
	[InlineData(0, "Null")]
	[InlineData(1, "Main")]
	public void ExpiryDateOpensEmptyScene(int days, string scene)
	{
		Start();
		DateTime d = DateTime.Now.AddDays(days);
		ZCheckData c = new GameObject("Check").AddComponent<ZCheckData>();
		// An end date of today already counts as expired and loads the named scene; tomorrow keeps
		// Main loaded.
		c.endTime = new[] { d.Year, d.Month, d.Day };
		c.sceneName = "Null";
		Do("wait 0.1");
		Assert.Equal(scene, Engine.SceneName);
		Assert.Equal(scene == "Main", Obj("Player") != null);
	}
}
