/*
 * Tracks per-run and all-time counts for the mission table and reports which missions are met now.
 * Awake hooks events from GameMain, PlayerControl and PropCenter, and their handlers, together
 * with Update, add to the run array. Fill derives the sums, rebuilds the all-time array from saved
 * PlayerPrefs totals plus this run and from counts held by RemoveProp, GameMain and PlayerPrefs,
 * and turns the last counter group into per-run values by subtracting the snapshot taken when the
 * run began. GameEnd saves the first fifteen totals back; CheckHaveTask calls Fill and then tests
 * each row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 任务检测: counts what the 86 missions of TaskText ask, in this run and over all runs, and lists
/// the missions completed now.
/// </summary>
public class CheckTask : MonoBehaviour {

	public GameMain gameMain;
	public PlayerControl playerControl;
	public PropCenter propCenter;
	public RemoveProp removeProp;//计数躲过的 Jump, Down, Car, Cart

	/// <summary>
	/// Counter values index run, all and start; the first fifteen also index savedName and the
	/// first six pickType, so reordering Counter breaks those arrays.
	/// </summary>
	enum Counter{//计数器
		Gold,Fly,Magnet,Accelerate,Invincible,Chest,//拣到的道具, in the order of pickType
		Coin,Score,Jump,MoveLane0,MoveLane1,MoveLane2,DownLane0,DownLane1,DownLane2,//金币, 得分, 跳起, 换到/下蹲在左中右跑道: 以上 saved as totals
		Move,Down,Power,Pickup,Kinds,MagnetStreak,AccelerateUsed,InvincibleUsed,//本次: 换道, 下蹲, 道具, 道具和金币, 道具种类, 连续磁铁, 使用加速, 使用无敌
		Revive,DieTime,LaneTime,LaneScore,//复活, 第一次死亡的时间, 同一跑道的最长时间与得分
		DodgeJump,DodgeDown,DodgeBarrier,DodgeCar,CoinSpent,MagnetCoin,ChestBought,ChestOpened,MostChestsOpened,//累计 kept elsewhere; 本次 = now minus the run's start
		None//always 0
	}

	enum Compare{AtLeast,TotalAtLeast,Exactly,AtMost,MoreThan}//本次>=, 累计>=, 本次==, 本次<=, 本次>

	//一条任务: 计数器, 目标, 比较 (本次>= unless given), and a counter that must stay 0 in the run
	[System.Serializable]
	class Task{
		/// <summary>
		/// without names a counter whose run value must be 0; None never changes, so it leaves a
		/// row unrestricted. Mission 19, for instance, needs a score of 4000 with no coin picked
		/// up.
		/// </summary>
		public Counter counter,without;
		public float target;
		public Compare compare;
		public Task(Counter Count,float Target,Compare How=Compare.AtLeast,Counter Without=Counter.None){	counter=Count; target=Target; compare=How; without=Without;	}
	}

	//拣到的道具, in the order of Counter's first six
	static PropType[] pickType={PropType.Gold,PropType.Fly,PropType.Magnet,PropType.Accelerate,PropType.Invincible,PropType.Baoxiang};
	//saved totals: "Task"+name, in the order of Counter
	static string[] savedName={"Gold","Fly","Magnet","Accel","Invin","Box","Coin","Score","Jump","Move0","Move1","Move2","Down0","Down1","Down2"};

	//任务表, index = mission number
	static Task[] task={
		new Task(Counter.Coin,500),new Task(Counter.Score,1000),new Task(Counter.Magnet,2,Compare.TotalAtLeast),new Task(Counter.Coin,200),new Task(Counter.Jump,20),//0
		new Task(Counter.Accelerate,2,Compare.TotalAtLeast),new Task(Counter.Down,30),new Task(Counter.CoinSpent,2000,Compare.TotalAtLeast),new Task(Counter.DodgeJump,20),//5
		new Task(Counter.Score,6000,Compare.MoreThan),new Task(Counter.Coin,2500,Compare.TotalAtLeast),new Task(Counter.Jump,30),//9
		new Task(Counter.ChestBought,1,Compare.TotalAtLeast),new Task(Counter.AccelerateUsed,1),new Task(Counter.Magnet,5,Compare.TotalAtLeast),//12
		new Task(Counter.Accelerate,2),new Task(Counter.MagnetCoin,40,Compare.TotalAtLeast),new Task(Counter.DieTime,10,Compare.AtMost),new Task(Counter.Score,20000),//15
		new Task(Counter.Score,4000,Compare.AtLeast,Counter.Coin),new Task(Counter.Coin,5000,Compare.TotalAtLeast),new Task(Counter.Coin,50000,Compare.TotalAtLeast),//19
		new Task(Counter.DodgeDown,40,Compare.TotalAtLeast),new Task(Counter.Magnet,5,Compare.TotalAtLeast),new Task(Counter.MagnetCoin,160,Compare.TotalAtLeast),//22
		new Task(Counter.MagnetCoin,1600,Compare.TotalAtLeast),new Task(Counter.Magnet,2),new Task(Counter.Coin,400),new Task(Counter.Score,100000,Compare.TotalAtLeast),//25
		new Task(Counter.Invincible,5,Compare.TotalAtLeast),new Task(Counter.Magnet,3),new Task(Counter.Score,50000),new Task(Counter.CoinSpent,4000,Compare.TotalAtLeast),//29
		new Task(Counter.Magnet,15,Compare.TotalAtLeast),new Task(Counter.MagnetStreak,2),new Task(Counter.InvincibleUsed,5),//33
		new Task(Counter.ChestOpened,5,Compare.TotalAtLeast),new Task(Counter.Score,250000),new Task(Counter.ChestBought,3,Compare.TotalAtLeast),//36
		new Task(Counter.MagnetCoin,2400,Compare.TotalAtLeast),new Task(Counter.DodgeBarrier,80,Compare.TotalAtLeast),new Task(Counter.DodgeCar,80,Compare.TotalAtLeast),//39
		new Task(Counter.CoinSpent,8000,Compare.TotalAtLeast),new Task(Counter.Invincible,4),new Task(Counter.Invincible,15,Compare.TotalAtLeast),//42
		new Task(Counter.MostChestsOpened,8,Compare.TotalAtLeast),new Task(Counter.Coin,15000,Compare.TotalAtLeast),new Task(Counter.Score,120000),//45
		new Task(Counter.Score,500000),new Task(Counter.ChestBought,6,Compare.TotalAtLeast),new Task(Counter.Coin,750),new Task(Counter.MagnetCoin,1200,Compare.TotalAtLeast),//48
		new Task(Counter.MoveLane0,400,Compare.TotalAtLeast),new Task(Counter.MoveLane1,400,Compare.TotalAtLeast),new Task(Counter.MoveLane2,400,Compare.TotalAtLeast),//52
		new Task(Counter.DodgeDown,30),new Task(Counter.Magnet,5),new Task(Counter.DieTime,5,Compare.AtMost),new Task(Counter.DownLane0,400,Compare.TotalAtLeast),//55
		new Task(Counter.DownLane1,400,Compare.TotalAtLeast),new Task(Counter.DownLane2,400,Compare.TotalAtLeast),new Task(Counter.Kinds,6),//59
		new Task(Counter.Coin,300,Compare.Exactly),new Task(Counter.Coin,500,Compare.Exactly),new Task(Counter.Coin,800,Compare.Exactly),//62
		new Task(Counter.Coin,1000,Compare.Exactly),new Task(Counter.Jump,70),new Task(Counter.Magnet,5),new Task(Counter.Move,100),new Task(Counter.Revive,1),//65
		new Task(Counter.LaneTime,20),new Task(Counter.CoinSpent,9000,Compare.TotalAtLeast),new Task(Counter.Score,300000),new Task(Counter.LaneScore,25000),//70
		new Task(Counter.Score,5000000,Compare.TotalAtLeast),new Task(Counter.Jump,300,Compare.TotalAtLeast),new Task(Counter.Score,120000,Compare.AtLeast,Counter.Power),//74
		new Task(Counter.Move,70),new Task(Counter.ChestBought,10,Compare.TotalAtLeast),new Task(Counter.Coin,20000,Compare.TotalAtLeast),//77
		new Task(Counter.Score,25000,Compare.AtLeast,Counter.Jump),new Task(Counter.Magnet,20,Compare.TotalAtLeast),//80
		new Task(Counter.Score,140000,Compare.AtLeast,Counter.Pickup),new Task(Counter.Jump,400,Compare.TotalAtLeast),//82
		new Task(Counter.Score,70000,Compare.AtLeast,Counter.Jump),new Task(Counter.ChestBought,10,Compare.TotalAtLeast)//84
	};

	/// <summary>
	/// All three are sized to Counter including None: run holds this run, all the totals, start the
	/// totals when the run began.
	/// </summary>
	float[] run=new float[(int)Counter.None+1],all=new float[(int)Counter.None+1],start=new float[(int)Counter.None+1];
	/// <summary>
	/// Starts at 0, so the first Update that sees GameState.ING takes it as the start of a run.
	/// </summary>
	int state;//上一帧的 GameState
	bool accelerate,invincible;
	/// <summary>
	/// -1 matches no lane, so the first running frame resets laneTime and laneScore.
	/// </summary>
	int lane=-1;
	float laneTime,laneScore;
	int streak;//连续磁铁

	void Awake(){
		// Set far above any AtMost target, so missions 17 and 57 (DieTime at most 10 and 5) fail
		// until a death records the real time.
		run[(int)Counter.DieTime]=1e9f;//未死
		gameMain.AddGoldEvent+=AddGold_Event;
		gameMain.GameEnd_Event+=GameEnd;
		playerControl.JumperEvent+=Jumper_Event;
		playerControl.DownEvent+=Down_Event;
		playerControl.ControlEvent+=Control_Event;
		propCenter.AddPropEvent+=AddProp_Event;
	}

	void Update(){
		int State=GameMain.GameState;
		// On entering a run, Fill brings all up to date and the copy becomes start, so the last
		// counter group's run values begin at 0.
		if (State==GameState.ING&&state==0) {//起跑
			Fill();
			start=(float[])all.Clone();
		}
		// A switch from FAIL straight back to ING counts as a revive.
		if (State==GameState.ING&&state==GameState.FAIL) {//复活
			run[(int)Counter.Revive]++;
		}
		// Only the first failure records the time, while Revive is still 0; a failure after a
		// revive leaves DieTime unchanged.
		if (State==GameState.FAIL&&state!=State&&run[(int)Counter.Revive]==0) {//第一次死亡
			run[(int)Counter.DieTime]=gameMain.gameTime;
		}
		// Must come after the three transition checks, which compare against the previous frame's
		// state.
		state=State;

		// Counts rising edges only: a boost lasting many frames adds 1 once.
		if (gameMain.isAccelerate&&!accelerate) run[(int)Counter.AccelerateUsed]++;
		if (gameMain.isInvincible&&!invincible) run[(int)Counter.InvincibleUsed]++;
		accelerate=gameMain.isAccelerate;
		invincible=gameMain.isInvincible;

		if (State==GameState.ING) {//同一跑道的时间与得分
			// A lane change restarts the timer and takes the current score as the base.
			if (playerControl.toIndext!=lane) {
				lane=playerControl.toIndext;
				laneTime=0;
				laneScore=gameMain.score;
			}
			laneTime+=Time.deltaTime;
			run[(int)Counter.LaneTime]=System.Math.Max(run[(int)Counter.LaneTime],laneTime);
			// Entering a lane at score 3000 and holding it until 9000 makes LaneScore at least
			// 6000.
			run[(int)Counter.LaneScore]=System.Math.Max(run[(int)Counter.LaneScore],gameMain.score-laneScore);
		}

		// Polled every frame and cleared before the count rises, so one purchase adds 1 to
		// TaskBought.
		if (PlayerPrefs.GetInt("PayChest")==1) {//商店买了宝箱
			PlayerPrefs.SetInt("PayChest",0);
			PlayerPrefs.SetInt("TaskBought",PlayerPrefs.GetInt("TaskBought")+1);
		}
	}

	void AddGold_Event(){	run[(int)Counter.Coin]++;	}
	void Jumper_Event(){	run[(int)Counter.Jump]++;	}
	/// <summary>
	/// Counted against the lane index PlayerControl reports at the time of the event.
	/// </summary>
	void Down_Event(){	run[(int)Counter.DownLane0+playerControl.toIndext]++;	}

	void Control_Event(Control_Direction Direction){//换道, counted by the lane it leads to
		// Left subtracts 1 and any other direction adds 1; a move off either edge, such as Left
		// from lane 0 giving -1, is not counted, nor is any move outside a run.
		int toLane=playerControl.toIndext+(Direction==Control_Direction.Left?-1:1);
		if (GameMain.GameState==GameState.ING&&toLane>=0&&toLane<=2) {
			run[(int)Counter.MoveLane0+toLane]++;
		}
	}

	void AddProp_Event(PropType State){
		// The position in pickType is the Counter index: Magnet at 2 adds to Counter.Magnet.
		int i=System.Array.IndexOf(pickType,State);
		if (i<0) {
			return;//障碍
		}
		run[i]++;
		// Gold pickups leave the streak alone and other pickups reset it, so Magnet, Gold, Magnet
		// gives 2 while Magnet, Fly, Magnet gives 1; obstacles returned above and don't reset it.
		if (State==PropType.Magnet) {
			streak++;
			run[(int)Counter.MagnetStreak]=System.Math.Max(run[(int)Counter.MagnetStreak],streak);
		}else if (State!=PropType.Gold) {
			streak=0;
		}
	}

	void Fill(){
		run[(int)Counter.Score]=gameMain.score;
		run[(int)Counter.Move]=run[(int)Counter.MoveLane0]+run[(int)Counter.MoveLane1]+run[(int)Counter.MoveLane2];
		run[(int)Counter.Down]=run[(int)Counter.DownLane0]+run[(int)Counter.DownLane1]+run[(int)Counter.DownLane2];
		run[(int)Counter.Power]=run[(int)Counter.Fly]+run[(int)Counter.Magnet]+run[(int)Counter.Accelerate]+run[(int)Counter.Invincible]+run[(int)Counter.Chest];
		run[(int)Counter.Pickup]=run[(int)Counter.Power]+run[(int)Counter.Coin];
		// Counts which of the six pickup counters are above 0, so picking each kind once gives 6,
		// the target of mission 61.
		run[(int)Counter.Kinds]=0;
		for (int i=0; i<pickType.Length; i++) {
			if (run[i]>0) run[(int)Counter.Kinds]++;
		}
		for (int i=0; i<savedName.Length; i++) {
			// Each total is rebuilt as saved value plus this run on every call, so repeated Fill
			// calls don't count the run twice.
			all[i]=PlayerPrefs.GetInt("Task"+savedName[i])+run[i];
		}
		all[(int)Counter.DodgeJump]=removeProp.GetRemoveNumber(PropType.Jump);
		all[(int)Counter.DodgeDown]=removeProp.GetRemoveNumber(PropType.Down);
		all[(int)Counter.DodgeBarrier]=all[(int)Counter.DodgeJump]+all[(int)Counter.DodgeDown];
		all[(int)Counter.DodgeCar]=removeProp.GetRemoveNumber(PropType.Car)+removeProp.GetRemoveNumber(PropType.Cart);
		// Negated so that spent gold counts up as a positive number.
		all[(int)Counter.CoinSpent]=-gameMain.allPayGold;
		all[(int)Counter.MagnetCoin]=gameMain.allMagnetAddGold;
		all[(int)Counter.ChestBought]=PlayerPrefs.GetInt("TaskBought");
		all[(int)Counter.ChestOpened]=PlayerPrefs.GetInt("OpenChest");
		all[(int)Counter.MostChestsOpened]=PlayerPrefs.GetInt("MaxOpenChest");
		// From DodgeJump on, including None, run is the growth since start; None stays 0 minus 0.
		for (int i=(int)Counter.DodgeJump; i<run.Length; i++) {
			run[i]=all[i]-start[i];
		}
	}

	void GameEnd(){//本次计数加入累计
		Fill();
		// Saves the sums Fill just built, so the stored totals now include this run.
		for (int i=0; i<savedName.Length; i++) {
			PlayerPrefs.SetInt("Task"+savedName[i],(int)all[i]);
		}
	}

	bool Met(Task Row){
		// Only TotalAtLeast reads all; every other comparison reads run.
		float count=Row.compare==Compare.TotalAtLeast?all[(int)Row.counter]:run[(int)Row.counter];
		switch(Row.compare){
		case Compare.Exactly:
			// The coin count only rises by ++ in AddGold_Event, so an exact float match works:
			// mission 62 needs exactly 300 coins in the run.
			return count==Row.target;
		case Compare.AtMost:
			return count<=Row.target;
		case Compare.MoreThan:
			return count>Row.target;
		default://本次或累计>=
			return count>=Row.target;
		}
	}

	public List<int> CheckHaveTask(){
		// Fill runs first so derived counters such as Move, Kinds and the dodge counts are current
		// before the rows are tested.
		Fill();
		List<int> Done=new List<int>();
		for (int i=0; i<task.Length; i++) {
			if (Met(task[i])&&run[(int)task[i].without]==0) {
				Done.Add(i);
			}
		}
		return Done;
	}
}
