using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	// Starts a run on a clear track.
	internal static void Go()
	{
		Host.Run("click ButtonStartGame");
		Host.Wait(1);
		ClearTrack();
	}

	internal static void Lay(PropType t, float dz)
	{
		PlayerControl p = Find<PlayerControl>();
		Vector3 at = new Vector3(0, 0, p.transform.position.z + dz);
		if (t == PropType.Gold) Find<PropCenter>().Create_m_Gold(at, p.toIndext, 1);
		else Find<PropCenter>().Create_m_Prop(t, p.toIndext, at);
	}

	// A parked car in the runner's lane; the die panel shows a second later.
	internal static void Crash() { Lay(PropType.Car, 3); Host.Wait(1.5f); }

	static int Num(string label) { return int.Parse(Label(label)); }

	// Opens one chest and checks that the reward it names landed in the coins and item counts.
	void Open(int award = -1)
	{
		Panel_Chest c = Find<Panel_Chest>();
		int[] was = { Num("menu_Gold"), Num("Item1"), Num("Item2"), Num("Item3") };
		Do("click ButtonOpenChest");
		ChestReward r = award < 0 ? Array.Find(c.rewards, x => x.text == Label("label_Reward")) : c.rewards[award];
		Assert.Equal(r.text, Label("label_Reward"));
		Assert.Equal(new[] { was[0] + r.gold, was[1] + r.item1, was[2] + r.item2, was[3] + r.item3 }, new[] { Num("menu_Gold"), Num("Item1"), Num("Item2"), Num("Item3") });
	}

	[Fact]
	public void ReviveCosts150Then300WhenVideosAreOff()
	{
		Environment.SetEnvironmentVariable("get_Show_Video_Button", "0");
		Start(() => PlayerPrefs.SetInt("Coin", 500));
		Go();
		Crash();
		Assert.True(Shown("ReliveCost0") && !Shown("ReliveCost1") && !Shown("ReliveCost3"));
		Do("click ButtonReliveYes");
		Assert.Equal("350", Label("menu_Gold"));
		Assert.False(Shown("panelRelive"));
		Assert.Equal(1, GameMain.GameState);
		Do("wait 1.2");
		Crash();
		Assert.True(Shown("ReliveCost1") && !Shown("ReliveCost0"));
		Do("click ButtonReliveYes");
		Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(1, GameMain.GameState);
		Assert.Empty(Exceptions);
	}

	[Fact]
	public void ReviveByVideoWhenVideosAreOn()
	{
		Start(() => PlayerPrefs.SetInt("Coin", 500));
		Go();
		Crash();
		Assert.True(Shown("ReliveCost3") && !Shown("ReliveCost0"));
		Do("click ButtonReliveYes", "wait 0.1");
		Assert.False(Shown("panelRelive"));
		Assert.Equal(1, GameMain.GameState);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(500, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void CountdownDeclinesReviveByItself()
	{
		Start();
		Go();
		Crash();
		Do("wait 2");
		Assert.Equal("3", Label("label_ReliefTime"));
		Do("wait 3.1");
		Assert.False(Shown("panelRelive"));
		Assert.True(Shown("panel_End"));
	}

	[Fact]
	public void TooFewCoinsToReviveOpensPromptThenShop()
	{
		Environment.SetEnvironmentVariable("get_Show_Video_Button", "0");
		Start(() => PlayerPrefs.SetInt("Coin", 100));
		Go();
		Crash();
		Do("click ButtonReliveYes", "wait 6");
		Assert.True(Shown("panel_Prompt") && Shown("panelRelive"));
		Assert.Equal("100", Label("menu_Gold"));
		Do("click Button_Pay");
		Assert.True(Shown("panelShop"));
		Assert.False(Shown("panel_Prompt"));
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(99999, false)]
	public void RunEndShowsScoreCoinsDistanceRecordAndSavesCoins(int best, bool record)
	{
		Start(() => { PlayerPrefs.SetInt("Coin", 100); PlayerPrefs.SetInt("maxScore", best); });
		Go();
		Do("key A", "key A", "key A", "wait 1");
		Crash();
		GameMain m = Find<GameMain>();
		Do("click ButtonReliveNo");
		Assert.True(Shown("panel_End"));
		Assert.Equal(((int)m.score).ToString(), Label("end_Score"));
		Assert.Equal("3", Label("end_Gold"));
		Assert.Equal(((int)m.MoveDistance()).ToString(), Label("end_Dis"));
		Assert.True(m.score > 50);
		Assert.Equal(record, Shown("NewRecord"));
		Assert.Equal(!record, Shown("Record"));
		Assert.Equal(record ? (int)m.score : best, PlayerPrefs.GetInt("maxScore"));
		Assert.Equal(103, PlayerPrefs.GetInt("Coin"));
		Do("click ButtonEndMenu", "wait 0.1");
		Assert.True(Shown("panelMenu"));
		Assert.False(Shown("panel_End"));
		Assert.Equal("103", Label("menu_Gold"));
		Assert.Empty(Exceptions);
	}

	// Two returns through the pause menu, the third from the end panel; then a fourth the same day.
	[Theory]
	[InlineData(null, true)]
	[InlineData("0", false)]
	public void WheelOpensOnThirdMenuReturnOfNewDay(string video, bool opens)
	{
		Environment.SetEnvironmentVariable("get_Show_Video_Button", video);
		Start();
		for (int i = 0; i < 2; i++)
		{
			Do("click ButtonStartGame", "wait 1", "click ButtonStop", "click ButtonMenu", "wait 0.1");
			Assert.False(Shown("panel_PrizeDraw"));
		}
		Go();
		Crash();
		Do("click ButtonReliveNo", "click ButtonEndMenu", "wait 0.1");
		Assert.Equal(opens, Shown("panel_PrizeDraw"));
		Assert.Equal(!opens, Shown("panelMenu"));
		if (!opens) return;
		Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("LastZhuanpanAutoOpenDate")).Date);
		Do("click ButtonPrizeDrawClose", "click ButtonStartGame", "wait 1", "click ButtonStop", "click ButtonMenu", "wait 0.1");
		Assert.Equal(0, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[3]);
	}

	[Fact]
	public void ChestsPickedUpInRunOpenOneByOneThenEndPanel()
	{
		Start();
		Go();
		Lay(PropType.Baoxiang, 3);
		Lay(PropType.Baoxiang, 6);
		Do("wait 1");
		Crash();
		Do("click ButtonReliveNo");
		Assert.True(Shown("panel_Chest"));
		Assert.False(Shown("panel_Task") || Shown("panel_End"));
		Assert.Equal("2", Label("label_Count"));
		Open();
		Assert.Equal("1", Label("label_Count"));
		Assert.False(Shown("panel_End"));
		Open();
		Assert.False(Shown("panel_Chest"));
		Assert.True(Shown("panel_End"));
		Assert.Equal(Num("menu_Gold"), PlayerPrefs.GetInt("Coin"));
		Assert.Empty(Exceptions);
	}

	[Theory]
	[InlineData(3000)]
	[InlineData(100)]
	public void ShopChestCosts150OrOpensPrompt(int coins)
	{
		Start(() => PlayerPrefs.SetInt("Coin", coins));
		Do("click ButtonShopOpen");
		if (coins < 150)
		{
			Do("click ShopOpenChest");
			Assert.True(Shown("panel_Prompt") && !Shown("panel_Chest"));
			Do("click Button_Pay");
			Assert.True(Shown("panelShop") && !Shown("panel_Prompt"));
			Assert.Equal(coins, PlayerPrefs.GetInt("Coin"));
			return;
		}
		for (int i = 0; i < 20; i++)
		{
			int was = Num("menu_Gold");
			Do("click ShopOpenChest");
			Assert.Equal(was - 150, Num("menu_Gold"));
			Assert.Equal("1", Label("label_Count"));
			Open();
			Assert.False(Shown("panel_Chest") || Shown("panel_End"));
		}
		Assert.True(Shown("panelShop"));
	}

	// Spins on 20 days (the saved date of the last spin set back a day), then once more the same day.
	[Fact]
	public void WheelSpinsOnceADayAndGrantsTheAwardUnderThePointer()
	{
		Start();
		Do("click ButtonPrizeDrawOpen");
		Indicator pointer = Find<Indicator>();
		Transform wheel = Find<Jqueryrotate>().transform;
		int[] awards = { 2, 3, 4, 5, 9, 9, 10, 9, 9, 5 };
		for (int day = 0; day < 20; day++)
		{
			PlayerPrefs.SetString("LastChoujiangTime", DateTime.Now.AddDays(-1).ToString());
			Do("click ButtonStartRotate", "wait 5");
			Assert.True(Shown("panel_Chest"));
			float[] d = new float[10];
			for (int i = 0; i < 10; i++) d[i] = (wheel.GetChild(i).position - pointer.transform.position).magnitude;
			int[] near = Enumerable.Range(0, 10).OrderBy(i => d[i]).ToArray();
			Assert.True(awards[near[0]] == pointer.award_orderNum || d[near[1]] - d[near[0]] < 2 && awards[near[1]] == pointer.award_orderNum);
			Open(pointer.award_orderNum);
			Assert.False(Shown("panel_Chest") || Shown("panel_End"));
		}
		Quaternion stop = wheel.rotation;
		Do("click ButtonStartRotate", "wait 5");
		Assert.Equal("今天已抽奖,明天再来", Label("label_Prompt"));
		Assert.Equal(stop, wheel.rotation);
		Assert.False(Shown("panel_Chest"));
		Do("click ButtonPrizeDrawClose", "click ButtonShopOpen", "click ShopOpenChest", "click ButtonOpenChest");
		Assert.Equal("0", Label("label_Count"));
		Assert.Equal(1, PlayerPrefs.GetInt("OpenChest"));
		Assert.Empty(Exceptions);
	}
}
