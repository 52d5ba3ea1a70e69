using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests : GameTest
{
	// Starts with the given missions active (slots 0.., the rest mission 0) and 3 as the last one given.
	void Begin(params int[] missions)
	{
		Start(() => { PlayerPrefs.SetInt("MaxTask", 3); for (int i = 0; i < missions.Length; i++) PlayerPrefs.SetInt("TaskIndext" + i, missions[i]); });
		StartRun();
	}

	// Crashes, declines the revive and tells whether the task panel (a mission met) or the end panel came.
	bool End()
	{
		Crash();
		Do("click ButtonReliveNo");
		Assert.NotEqual(Shown("panel_Task"), Shown("panel_End"));
		return Shown("panel_Task");
	}

	[Fact]
	public void MetMissionIsReplacedByTheNextAndGivesAChest()
	{
		Begin(17, 1);
		Assert.Equal(TaskText.taskText[17], Label("label_Task0"));
		Assert.True(End());
		Assert.Equal(TaskText.taskText[4], Label("label_NewTask0"));
		Do("wait 0.6");
		Assert.Equal(new[] { 600f, 0 }, new[] { Obj("Task0").transform.localPosition.x, Obj("NewTask0").transform.localPosition.x });
		Assert.Equal(new[] { 4, 1, 4 }, new[] { PlayerPrefs.GetInt("TaskIndext0"), PlayerPrefs.GetInt("TaskIndext1"), PlayerPrefs.GetInt("MaxTask") });
		Do("click ButtonTaskClose");
		Assert.True(Shown("panel_Chest"));
		Assert.Equal("1", Label("label_Count"));
		Do("click ButtonOpenChest", "click ButtonOpenChest");
		Assert.True(Shown("panel_End"));
		Do("click ButtonEndMenu", "wait 0.1");
		Assert.Equal(TaskText.taskText[4], Label("label_Task0"));
	}

	// 26: two magnets in one run; 2: two magnets over all runs.
	[Fact]
	public void RunMissionCountsOneRunTotalMissionAddsRuns()
	{
		Begin(26, 2);
		Lay(PropType.Magnet, 1, 3);
		Do("wait 1");
		Assert.False(End());
		Do("click ButtonEndMenu", "wait 0.1");
		StartRun();
		Lay(PropType.Magnet, 1, 3);
		Do("wait 1");
		Assert.True(End());
		Assert.Equal(new[] { 26, 4 }, new[] { PlayerPrefs.GetInt("TaskIndext0"), PlayerPrefs.GetInt("TaskIndext1") });
	}

	// 12: a chest bought in the shop counts toward the next run's end.
	[Fact]
	public void ShopChestMeetsTheBuyMission()
	{
		Start(() => { PlayerPrefs.SetInt("MaxTask", 3); PlayerPrefs.SetInt("TaskIndext0", 12); PlayerPrefs.SetInt("Coin", 150); });
		Do("click ButtonShopOpen", "click ShopOpenChest", "click ButtonOpenChest", "click ButtonOpenChest", "click ButtonShopClose");
		StartRun();
		Assert.True(End());
	}

	// 55: 30 slide barriers dodged in one run; those of earlier runs don't count.
	[Fact]
	public void EarlierDodgesDontMeetARunMission()
	{
		Start(() => { PlayerPrefs.SetInt("MaxTask", 3); PlayerPrefs.SetInt("TaskIndext0", 55); PlayerPrefs.SetInt("Down", 30); });
		StartRun();
		Assert.False(End());
	}

	// Past the last mission the next is drawn among the texts (seed 2 draws a number past them from a wider range).
	[Fact]
	public void MissionsPastTheLastAreDrawnAmongTheTexts()
	{
		Start(() => { PlayerPrefs.SetInt("MaxTask", 85); for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("TaskIndext" + i, 17); });
		StartRun();
		UnityEngine.Random.InitState(2);
		Assert.True(End());
		Assert.All(Enumerable.Range(0, 4), i => Assert.InRange(PlayerPrefs.GetInt("TaskIndext" + i), 0, TaskText.taskText.Length - 1));
	}

	// 62: exactly 300 coins.
	[Theory]
	[InlineData(300, true)]
	[InlineData(301, false)]
	public void ExactCoinMission(int coins, bool met)
	{
		Begin(62);
		for (int i = 0; i < coins; i++) Do("key A");
		Assert.Equal(met, End());
	}

	// 19: 4000 points without a coin.
	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void NoCoinMission(int coins, bool met)
	{
		Begin(19);
		for (int i = 0; i < coins; i++) Do("key A");
		Do("wait 75");
		Assert.True(Find<GameMain>().score > 4000);
		Assert.Equal(met, End());
	}

	// 52, 53, 54: 400 moves into the left, middle, right lane.
	[Fact]
	public void LaneMissionsCountMovesPerLane()
	{
		Begin(52, 53, 54);
		for (int i = 0; i < 400; i++) Do("swipe left", "swipe right");
		Assert.True(End());
		Assert.Equal(new[] { 4, 5, 54 }, new[] { PlayerPrefs.GetInt("TaskIndext0"), PlayerPrefs.GetInt("TaskIndext1"), PlayerPrefs.GetInt("TaskIndext2") });
	}

	// 34: two magnets one after the other; a coin between keeps the streak, another pickup breaks it.
	[Theory]
	[InlineData(PropType.Gold, true)]
	[InlineData(PropType.Invincible, false)]
	public void MagnetStreakMission(PropType between, bool met)
	{
		Begin(34);
		Lay(PropType.Magnet, 1, 3);
		Lay(between, 1, 6);
		Lay(PropType.Magnet, 1, 9);
		Do("wait 1.5");
		if (!met) Crash();//the shield takes the first hit
		Assert.Equal(met, End());
	}

	// 17: dead within 10 s (at most); 9: more than 6000 points; 70: 20 s in one lane, a move starts it again.
	[Theory]
	[InlineData(17, true, "wait 5")]
	[InlineData(17, false, "wait 20")]
	[InlineData(9, true, "wait 100")]
	[InlineData(9, false, "wait 80")]
	[InlineData(70, true, "wait 21")]
	[InlineData(70, false, "wait 12", "swipe left", "wait 12")]
	public void TimeScoreAndLaneMissions(int mission, bool met, params string[] commands)
	{
		Begin(mission);
		Do(commands);
		Assert.Equal(met, End());
	}

	// 69: a revive in the run.
	[Theory, InlineData(true), InlineData(false)]
	public void ReviveMission(bool revive)
	{
		Begin(69);
		if (revive)
		{
			Crash();
			Do("click ButtonReliveYes", "wait 1.2");
		}
		Assert.Equal(revive, End());
	}

	// 61: every kind of pickup in one run; without the chest there are five.
	[Theory, InlineData(6, true), InlineData(5, false)]
	public void EveryKindOfPickupMission(int kinds, bool met)
	{
		Begin(61);
		PropType[] pickups = { PropType.Fly, PropType.Gold, PropType.Magnet, PropType.Accelerate, PropType.Invincible, PropType.Baoxiang };
		for (int i = 0; i < kinds; i++) Lay(pickups[i], 1, i == 0 ? 3 : 20 + 5 * i);
		Do("wait 10");
		Crash();//the shield takes the first hit
		Assert.Equal(met, End());
	}

	// 45: eight chests opened at once; one chest after seven at once and twenty in all is not enough.
	[Theory, InlineData(8, true), InlineData(1, false)]
	public void MostChestsOpenedAtOnceMission(int chests, bool met)
	{
		Start(() => { PlayerPrefs.SetInt("MaxTask", 3); PlayerPrefs.SetInt("TaskIndext0", 45); PlayerPrefs.SetInt("MaxOpenChest", 7); PlayerPrefs.SetInt("OpenChest", 20); });
		StartRun();
		for (int i = 0; i < chests; i++) Lay(PropType.Baoxiang, 1, 3 + 3 * i);
		Do("wait 3");
		Crash();
		Do("click ButtonReliveNo");
		for (int i = 0; i <= chests; i++) Do("click ButtonOpenChest");
		Do("click ButtonEndMenu", "wait 0.1");
		StartRun();
		Assert.Equal(met, End());
	}
}
