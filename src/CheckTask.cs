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

	//计数器: up to Move saved as totals ("Task"+name) at a run's end; up to DodgeJump this run only;
	//then totals kept elsewhere (this run = now minus the run's start)
	enum C{Gold,Fly,Magnet,Accel,Invin,Box,Coin,Score,Jump,Move0,Move1,Move2,Down0,Down1,Down2,
		Move,Down,Power,Pick,Kinds,Streak,AccelUse,InvinUse,Revive,DieTime,LaneTime,LaneScore,
		DodgeJump,DodgeDown,Barrier,Cars,Spent,MagnetCoin,Bought,Opened,MaxOpened,None}
	const int Saved=(int)C.Move,Outside=(int)C.DodgeJump,N=(int)C.None+1;
	const int Run=0,All=1,Eq=2,Le=3,Gt=4;//本次>=, 累计>=, 本次==, 本次<=, 本次>
	const C No=C.None;//always 0

	//拣到的道具, in the order of C's first six
	static PropType[] pick={PropType.Gold,PropType.Fly,PropType.Magnet,PropType.Accelerate,PropType.Invincible,PropType.Baoxiang};

	//任务表, index = mission number: counter, target, comparison, counter that must be 0 in the run
	static (C c,float n,int m,C z)[] task={
		(C.Coin,500,Run,No),(C.Score,1000,Run,No),(C.Magnet,2,All,No),(C.Coin,200,Run,No),(C.Jump,20,Run,No),//0
		(C.Accel,2,All,No),(C.Down,30,Run,No),(C.Spent,2000,All,No),(C.DodgeJump,20,Run,No),(C.Score,6000,Gt,No),//5
		(C.Coin,2500,All,No),(C.Jump,30,Run,No),(C.Bought,1,All,No),(C.AccelUse,1,Run,No),(C.Magnet,5,All,No),//10
		(C.Accel,2,Run,No),(C.MagnetCoin,40,All,No),(C.DieTime,10,Le,No),(C.Score,20000,Run,No),(C.Score,4000,Run,C.Coin),//15
		(C.Coin,5000,All,No),(C.Coin,50000,All,No),(C.DodgeDown,40,All,No),(C.Magnet,5,All,No),(C.MagnetCoin,160,All,No),//20
		(C.MagnetCoin,1600,All,No),(C.Magnet,2,Run,No),(C.Coin,400,Run,No),(C.Score,100000,All,No),(C.Invin,5,All,No),//25
		(C.Magnet,3,Run,No),(C.Score,50000,Run,No),(C.Spent,4000,All,No),(C.Magnet,15,All,No),(C.Streak,2,Run,No),//30
		(C.InvinUse,5,Run,No),(C.Opened,5,All,No),(C.Score,250000,Run,No),(C.Bought,3,All,No),(C.MagnetCoin,2400,All,No),//35
		(C.Barrier,80,All,No),(C.Cars,80,All,No),(C.Spent,8000,All,No),(C.Invin,4,Run,No),(C.Invin,15,All,No),//40
		(C.MaxOpened,8,All,No),(C.Coin,15000,All,No),(C.Score,120000,Run,No),(C.Score,500000,Run,No),(C.Bought,6,All,No),//45
		(C.Coin,750,Run,No),(C.MagnetCoin,1200,All,No),(C.Move0,400,All,No),(C.Move1,400,All,No),(C.Move2,400,All,No),//50
		(C.DodgeDown,30,Run,No),(C.Magnet,5,Run,No),(C.DieTime,5,Le,No),(C.Down0,400,All,No),(C.Down1,400,All,No),//55
		(C.Down2,400,All,No),(C.Kinds,6,Run,No),(C.Coin,300,Eq,No),(C.Coin,500,Eq,No),(C.Coin,800,Eq,No),//60
		(C.Coin,1000,Eq,No),(C.Jump,70,Run,No),(C.Magnet,5,Run,No),(C.Move,100,Run,No),(C.Revive,1,Run,No),//65
		(C.LaneTime,20,Run,No),(C.Spent,9000,All,No),(C.Score,300000,Run,No),(C.LaneScore,25000,Run,No),(C.Score,5000000,All,No),//70
		(C.Jump,300,All,No),(C.Score,120000,Run,C.Power),(C.Move,70,Run,No),(C.Bought,10,All,No),(C.Coin,20000,All,No),//75
		(C.Score,25000,Run,C.Jump),(C.Magnet,20,All,No),(C.Score,140000,Run,C.Pick),(C.Jump,400,All,No),(C.Score,70000,Run,C.Jump),//80
		(C.Bought,10,All,No)//85
	};

	float[] run=new float[N],all=new float[N],start=new float[N];
	int state;//上一帧的 GameState
	bool accelerate,invincible;
	int lane=-1;
	float laneTime,laneScore;
	int streak;//连续磁铁

	void Awake(){
		run[(int)C.DieTime]=1e9f;//未死
		gameMain.AddGoldEvent+=()=>run[(int)C.Coin]++;
		gameMain.GameEnd_Event+=GameEnd;
		playerControl.JumperEvent+=()=>run[(int)C.Jump]++;
		playerControl.DownEvent+=()=>run[(int)C.Down0+playerControl.toIndext]++;
		playerControl.ControlEvent+=Control;
		propCenter.AddPropEvent+=AddProp;
	}

	void Update(){
		int State=GameMain.GameState;
		if (State==GameState.ING&&state==0) {//起跑
			Fill();
			start=(float[])all.Clone();
		}
		if (State==GameState.ING&&state==GameState.FAIL) {//复活
			run[(int)C.Revive]++;
		}
		if (State==GameState.FAIL&&state!=State&&run[(int)C.Revive]==0) {//第一次死亡
			run[(int)C.DieTime]=gameMain.gameTime;
		}
		state=State;

		if (gameMain.isAccelerate&&!accelerate) run[(int)C.AccelUse]++;
		if (gameMain.isInvincible&&!invincible) run[(int)C.InvinUse]++;
		accelerate=gameMain.isAccelerate;
		invincible=gameMain.isInvincible;

		if (State==GameState.ING) {//同一跑道的时间与得分
			if (playerControl.toIndext!=lane) {
				lane=playerControl.toIndext;
				laneTime=0;
				laneScore=gameMain.score;
			}
			laneTime+=Time.deltaTime;
			run[(int)C.LaneTime]=System.Math.Max(run[(int)C.LaneTime],laneTime);
			run[(int)C.LaneScore]=System.Math.Max(run[(int)C.LaneScore],gameMain.score-laneScore);
		}

		if (PlayerPrefs.GetInt("PayChest")==1) {//商店买了宝箱
			PlayerPrefs.SetInt("PayChest",0);
			PlayerPrefs.SetInt("TaskBought",PlayerPrefs.GetInt("TaskBought")+1);
		}
	}

	void Control(Control_Direction Direction){//换道, counted by the lane it leads to
		int to=playerControl.toIndext+(Direction==Control_Direction.Left?-1:1);
		if (GameMain.GameState==GameState.ING&&to>=0&&to<=2) {
			run[(int)C.Move0+to]++;
		}
	}

	void AddProp(PropType State){
		int i=System.Array.IndexOf(pick,State);
		if (i<0) {
			return;//障碍
		}
		run[i]++;
		if (State==PropType.Magnet) {
			run[(int)C.Streak]=System.Math.Max(run[(int)C.Streak],++streak);
		}else if (State!=PropType.Gold) {
			streak=0;
		}
	}

	float Sum(C From,int Count){
		float s=0;
		for (int i=0; i<Count; i++) {
			s+=run[(int)From+i];
		}
		return s;
	}

	int Dodge(PropType Type){
		return removeProp.GetRemoveNumber(Type);
	}

	void Fill(){
		run[(int)C.Score]=gameMain.score;
		run[(int)C.Move]=Sum(C.Move0,3);
		run[(int)C.Down]=Sum(C.Down0,3);
		run[(int)C.Power]=Sum(C.Fly,5);
		run[(int)C.Pick]=run[(int)C.Power]+run[(int)C.Coin];
		run[(int)C.Kinds]=0;
		for (int i=0; i<pick.Length; i++) {
			if (run[i]>0) run[(int)C.Kinds]++;
		}
		float[] o={Dodge(PropType.Jump),Dodge(PropType.Down),Dodge(PropType.Jump)+Dodge(PropType.Down),
			Dodge(PropType.Car)+Dodge(PropType.Cart),-gameMain.allPayGold,gameMain.allMagnetAddGold,
			PlayerPrefs.GetInt("TaskBought"),PlayerPrefs.GetInt("OpenChest"),PlayerPrefs.GetInt("MaxOpenChest")};
		o.CopyTo(all,Outside);
		for (int i=0; i<N; i++) {
			if (i<Saved) {
				all[i]=PlayerPrefs.GetInt("Task"+(C)i)+run[i];
			}else if (i>=Outside) {
				run[i]=all[i]-start[i];
			}
		}
	}

	void GameEnd(){//本次计数加入累计
		Fill();
		for (int i=0; i<Saved; i++) {
			PlayerPrefs.SetInt("Task"+(C)i,(int)all[i]);
		}
	}

	public List<int> CheckHaveTask(){
		Fill();
		List<int> Done=new List<int>();
		for (int i=0; i<task.Length; i++) {
			var t=task[i];
			float v=t.m==All?all[(int)t.c]:run[(int)t.c];
			bool ok=t.m==Eq?v==t.n:t.m==Le?v<=t.n:t.m==Gt?v>t.n:v>=t.n;
			if (ok&&run[(int)t.z]==0) {
				Done.Add(i);
			}
		}
		return Done;
	}
}
