/*
 * Each test plays a full end-of-run flow through GameTest's Start, StartRun, Crash and Do helpers,
 * then checks labels, shown panels and saved PlayerPrefs. The flows covered are coin and video
 * revives, the revive countdown, the end panel's score and record, chests from a run, from the
 * shop and from the prize wheel, and the wheel's daily auto-open. Environment variables and prefs
 * are set before Start, so the scene loads with them. Counts and Open read the four shown totals
 * before and after a chest click to find which reward row was granted.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	/// <summary>
	/// Reads the menu coins and the three item labels as integers, in that order, so index 0 is
	/// always coins. A label that is not a number makes int.Parse throw.
	/// </summary>
	static int[] Counts() { return new[] { "menu_Gold", "Item1", "Item2", "Item3" }.Select(l => int.Parse(Label(l))).ToArray(); }

	// Opens one chest (the wheel's award when given): the coins and item counts change by one reward
	// row, and the panel stays open showing that row's text.
	void Open(int award = -1)
	{
		int[] was = Counts();
		Do("click ButtonOpenChest");
		int[] now = Counts();
		// Compares the new counts with the old counts plus each row's gold and items. For example,
		// old {100,0,0,0} and a row giving 50 gold match new {150,0,0,0}. Array.Find returns the
		// first row that fits, so two rows with equal amounts cannot be told apart.
		ChestReward r = Array.Find(Find<Panel_Chest>().rewards, x => now.SequenceEqual(new[] { was[0] + x.gold, was[1] + x.item1, was[2] + x.item2, was[3] + x.item3 }));
		Assert.NotNull(r);
		// award is an index into rewards, and Assert.Same requires that exact row object to be the
		// one granted.
		if (award >= 0) Assert.Same(Find<Panel_Chest>().rewards[award], r);
		Assert.Equal(r.text, Label("label_Reward"));
		Assert.True(Shown("panel_Chest"));
	}

	[Fact]
	public void ReviveCosts150Then300WhenVideosAreOff()
	{
		// With videos off, a revive costs coins: 500 - 150 leaves 350, then the second revive's
		// 300 leaves 50.
		Environment.SetEnvironmentVariable("get_Show_Video_Button", "0");
		Start(() => PlayerPrefs.SetInt("Coin", 500));
		StartRun();
		Crash();
		Assert.True(Shown("ReliveCost0") && !Shown("ReliveCost1") && !Shown("ReliveCost3"));
		Do("click ButtonReliveYes");
		Assert.Equal("350", Label("menu_Gold"));
		Assert.False(Shown("panelRelive"));
		Assert.Equal(1, GameMain.GameState);
		// Lets the revived run go on before the second crash.
		Do("wait 1.2");
		Crash();
		Assert.True(Shown("ReliveCost1") && !Shown("ReliveCost0"));
		Do("click ButtonReliveYes");
		Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(1, GameMain.GameState);
	}

	[Fact]
	public void ReviveByVideoWhenVideosAreOn()
	{
		// The harness clears get_Show_Video_Button. With it unset, the panel offers ReliveCost3
		// instead of a coin price, and reviving leaves the 500 coins as they were with time scale
		// back at 1.
		Start(() => PlayerPrefs.SetInt("Coin", 500));
		StartRun();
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
		StartRun();
		Crash();
		// Two seconds into the panel the countdown reads 3. The further 3.1 seconds run it out, so
		// the end panel opens without a click.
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
		StartRun();
		Crash();
		// 100 coins are below the first 150 cost. The 6-second wait outlasts the countdown that
		// the test above lets expire, yet panelRelive is still shown under the prompt.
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
		StartRun();
		// Three A presses and a second of running; the end panel then shows 3 coins, which with
		// the starting 100 give the 103 saved and shown on the menu.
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
		// maxScore takes the run's score only when it beats the saved best: with best 0 it is
		// replaced, with 99999 it is kept.
		Assert.Equal(record ? (int)m.score : best, PlayerPrefs.GetInt("maxScore"));
		Assert.Equal(103, PlayerPrefs.GetInt("Coin"));
		Do("click ButtonEndMenu", "wait 0.1");
		Assert.True(Shown("panelMenu"));
		Assert.False(Shown("panel_End"));
		Assert.Equal("103", Label("menu_Gold"));
	}

	// Two returns through the pause menu, the third from the end panel; then a fourth the same day.
	[Theory]
	[InlineData(null, true)]
	[InlineData("0", false)]
	public void WheelOpensOnThirdMenuReturnOfNewDay(string video, bool opens)
	{
		// A null value removes the variable, giving the default; "0" turns videos off, and then
		// the wheel does not open.
		Environment.SetEnvironmentVariable("get_Show_Video_Button", video);
		Start();
		for (int i = 0; i < 2; i++)
		{
			Do("click ButtonStartGame", "wait 1", "click ButtonStop", "click ButtonMenu", "wait 0.1");
			Assert.False(Shown("panel_PrizeDraw"));
		}
		StartRun();
		Crash();
		Do("click ButtonReliveNo", "click ButtonEndMenu", "wait 0.1");
		Assert.Equal(opens, Shown("panel_PrizeDraw"));
		Assert.Equal(!opens, Shown("panelMenu"));
		if (!opens) return;
		// The auto-open date must be saved in a form the invariant culture parses, and it must be
		// today.
		Assert.Equal(DateTime.Now.Date, DateTime.Parse(PlayerPrefs.GetString("LastZhuanpanAutoOpenDate"), System.Globalization.CultureInfo.InvariantCulture).Date);
		Do("click ButtonPrizeDrawClose", "click ButtonStartGame", "wait 1", "click ButtonStop", "click ButtonMenu", "wait 0.1");
		// After a fourth return on the same day, element 3 of the ten saved TheRecordNumber values
		// reads back as 0.
		Assert.Equal(0, PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10)[3]);
	}

	[Fact]
	public void ChestsPickedUpInRunOpenOneByOneThenEndPanel()
	{
		Start();
		StartRun();
		// Two chests are laid in lane 1, at 3 and 6 units ahead; the counts below expect both to
		// be picked up during the next second.
		Lay(PropType.Baoxiang, 1, 3);
		Lay(PropType.Baoxiang, 1, 6);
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
		Assert.Equal("0", Label("label_Count"));
		Assert.False(Shown("panel_End"));
		// With the count at 0, one more click closes the chest panel and the end panel follows.
		// The saved coins then equal the shown gold after both rewards.
		Do("click ButtonOpenChest");
		Assert.False(Shown("panel_Chest"));
		Assert.True(Shown("panel_End"));
		Assert.Equal(Counts()[0], PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void ShopChestWithTooFewCoinsOpensPrompt()
	{
		Start(() => PlayerPrefs.SetInt("Coin", 100));
		Do("click ButtonShopOpen", "click ShopOpenChest");
		Assert.True(Shown("panel_Prompt") && !Shown("panel_Chest"));
		Do("click Button_Pay");
		Assert.True(Shown("panelShop") && !Shown("panel_Prompt"));
		Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
	}

	[Fact]
	public void ShopChestCosts150AndOpensOnce()
	{
		Start(() => PlayerPrefs.SetInt("Coin", 3000));
		Do("click ButtonShopOpen", "click ShopOpenChest");
		// The 150 are taken when the shop chest is bought: 3000 - 150 = 2850.
		Assert.Equal(2850, Counts()[0]);
		Assert.Equal("1", Label("label_Count"));
		Open();
		Assert.Equal("0", Label("label_Count"));
		// A chest bought in the shop returns to the shop panel when done, not to the end panel.
		Do("click ButtonOpenChest");
		Assert.False(Shown("panel_Chest") || Shown("panel_End"));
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
		// Maps each of the wheel's ten children, by child index, to an award index. The pointer's
		// award must match the child nearest it, or the second nearest when the two distances
		// differ by less than 2.
		int[] awards = { 2, 3, 4, 5, 9, 9, 10, 9, 9, 5 };
		for (int day = 0; day < 20; day++)
		{
			// Setting the last spin to yesterday before each click lets every pass of the loop
			// spin.
			PlayerPrefs.SetString("LastChoujiangTime", DateTime.Now.AddDays(-1).ToString(System.Globalization.CultureInfo.InvariantCulture));
			Do("click ButtonStartRotate", "wait 5");
			Assert.True(Shown("panel_Chest"));
			float[] d = new float[10];
			for (int i = 0; i < 10; i++) d[i] = (wheel.GetChild(i).position - pointer.transform.position).magnitude;
			int[] near = Enumerable.Range(0, 10).OrderBy(i => d[i]).ToArray();
			Assert.True(awards[near[0]] == pointer.award_orderNum || d[near[1]] - d[near[0]] < 2 && awards[near[1]] == pointer.award_orderNum);
			Open(pointer.award_orderNum);
			Do("click ButtonOpenChest");
			Assert.False(Shown("panel_Chest") || Shown("panel_End"));
		}
		Quaternion stop = wheel.rotation;
		Do("click ButtonStartRotate", "wait 5");
		// A second spin on the same day shows this prompt and leaves the wheel where it stopped.
		Assert.Equal("今天已抽奖,明天再来", Label("label_Prompt"));
		Assert.Equal(stop, wheel.rotation);
		Assert.False(Shown("panel_Chest"));
		Do("click ButtonPrizeDrawClose", "click ButtonShopOpen", "click ShopOpenChest");
		Assert.Equal("", Label("label_Reward"));
		Do("click ButtonOpenChest");
		Assert.Equal("0", Label("label_Count"));
		// The twenty wheel chests opened above leave OpenChest at 1, so only this shop chest
		// counts toward it.
		Assert.Equal(1, PlayerPrefs.GetInt("OpenChest"));
	}
}
