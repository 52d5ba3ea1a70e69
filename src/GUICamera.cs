/*
 * Runs the in-game user interface. It switches UI panels on and off, pauses and resumes play
 * through Time.timeScale, and forwards player actions to GameMain, Service and Android activity
 * calls. After a death, ShowDiePanel starts a five-second revive countdown that Update ticks down.
 * Declining, or letting the countdown run out, leads to CheckGameEndTask, which opens the task
 * panel, the chest panel or the end screen. ButtonTaskClose and OpenChestEnd then continue that
 * chain to the end screen. Four task slots and the running task counter persist in PlayerPrefs.
 * Each purchase records m_payCode before calling Service so that OnOrderSuccess can grant the
 * matching gold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class GUICamera : MonoBehaviour
{
	public GameMain gameMain;
	public Service service;
	public GameObject panelMenu;
	public GameObject panelGame;
	public GameObject panelStop;
	public GameObject panelOptation;
	public GameObject panelPlayer;
	public GameObject panelSkateboard;
	public GameObject panelShop;
	public GameObject panelRelive;
	public GameObject panel_Task;
	public GameObject panel_Chest;
	public GameObject panel_End;
	public GameObject panel_End_CommentBtn;
	public GameObject panel_Continue;
	public GameObject panel_PrizeDraw;

	public GameObject Button_Video;
	public GameObject Button_Comment;
	public GameObject panel_Xinshou;
	public GameObject Button_Xinshou;
	public GameObject Button_Hongbao;//人品暴抽红包
	public GameObject panel_Hongbao;
	public GameObject panel_Tutorial;
	public GameObject panel_Info;

	public Panel_Particle panel_Particle;//游戏中粒子

	public GameObject[] endShowGold;

	public UILabel menu_Gold;
	public UILabel  game_Score;
	public UILabel game_Gold;

	/// <summary>
	/// Task id shown in each of four slots, loaded from "TaskIndext"+slot in Awake; maxTask is the
	/// highest id handed out so far and is saved as "MaxTask".
	/// </summary>
	public int[] taskIndext;
	public int maxTask;

	public TaskItem[] taskItem;
	public TaskItem[] newTaskItem;
	public bool isTry;

	public UILabel label_ReliefTime;
	public UILabel label_Score;
	/// <summary>
	/// Seconds left on the revive countdown. Update only reacts to values below zero, so writing 0
	/// stops the countdown without ending the run.
	/// </summary>
	public float reliefTime;

	/// <summary>
	/// 1 means closing the chest panel goes on to the end screen (see OpenChestEnd); 0 means the
	/// chest came from the shop and closing just hides it.
	/// </summary>
	public int chestIndext;

	public CheckTask checkTask;
	/// <summary>
	/// Set to 1 by CheckGameEndTask when tasks were completed, so that ButtonTaskClose follows the
	/// task panel with the chest panel.
	/// </summary>
	public int taskStateIndext;//0新任务 1完成任务

	public Panel_Chest panelChest;

	public GameObject startAccelearteObject;
	/// <summary>
	/// Editor-placed position of the accelerate prompt, which is hidden by moving it to x = -50000
	/// and shown by moving it back here.
	/// </summary>
	Vector3 startAccele_Position;

	public UILabel end_Score;
	public UILabel end_Gold;
	public UILabel end_Dis;

	public StatusSwitch[] soundSwitch;
	public GameObject[] endObject;//0:new ,1:...

	public ZPanel_Prompt panel_Prompt;
	/// <summary>
	/// Index from ShowDiePanel; it picks the gold cost in ButtonReliveYes from a three-entry table,
	/// so it must be 0 to 2 when reviving with gold.
	/// </summary>
	public int endPayGold;
	/// <summary>
	/// True while the shop was opened from the revive prompt, so ButtonShopClose does not bring the
	/// menu back behind the revive panel.
	/// </summary>
	public bool endShop;

	/// <summary>
	/// True while a selection or prize-draw panel opened from the menu is showing; ButtonShopClose
	/// then keeps the menu hidden.
	/// </summary>
	public bool openInterface;
	public bool exitGame;//是否退出

	public UILabel[] ItemLabel;
	
	public enum ItemId{
		item1,
		item2,
		item3,
		item4,
		item5
		
	};
	/// <summary>
	/// Static, so it is filled once and shared by every instance and every scene reload; mmHandle
	/// reads the pay code for m_payCode from it.
	/// </summary>
	private static  Dictionary<ItemId,string> s_payCodes;
	public ItemId m_payCode;
	public enum mmFunc{
		order_n,
		order_time,
		query,
		unsubscribe
	};
	
	public GameObject m_target;
	public mmFunc m_mmF;
	public int m_count = 1;
	public bool m_isNextCycle;
	
	
	private static AndroidJavaObject s_jo = null;
	
	/// <summary>
	/// On first run, or when isTry is set, seeds slot i with task id i and sets MaxTask to 3, the
	/// last seeded id, so the next new task gets id 4. The slots are then loaded into taskIndext
	/// and taskItem, which needs at least four entries.
	/// </summary>
	void Awake(){
		taskIndext=new int[4];

		if (!PlayerPrefs.HasKey("MaxTask")||isTry) {
			
			PlayerPrefs.SetInt("MaxTask",0);
			for (int i=0;i<taskIndext.Length; i++) {
				PlayerPrefs.SetInt("TaskIndext"+ i,i);
			}
			PlayerPrefs.SetInt("MaxTask",3);
		}

		maxTask=PlayerPrefs.GetInt("MaxTask");
			for (int i=0;i<taskIndext.Length; i++) {
				taskIndext[i]=PlayerPrefs.GetInt("TaskIndext"+ i) ;
				taskItem[i].SetIndext(taskIndext[i]);
			}
		// The position must be captured before the prompt is moved off-screen; swapping these
		// lines would save the hidden position.
		startAccele_Position=startAccelearteObject.transform.position;
		startAccelearteObject.transform.position=new Vector3(-50000,0,0);

	}
		
	
	// Use this for initialization
	void Start () {

		GlobelValue.TheRecordNumber=PlayerPrefsExtend.GetIntArray ("TheRecordNumber",0,10);
		// Record index 1 still at zero shows Button_Xinshou; PercentOpenDialog checks the same
		// entry.
		if (GlobelValue.TheRecordNumber[1]==0) {
			Button_Xinshou.SetActive(true);
		}else{
			Button_Xinshou.SetActive(false);
		}

		// The null check matters because Dictionary.Add throws on a duplicate key, and Start runs
		// again after every scene reload.
		if (s_payCodes == null)
		{
			s_payCodes = new Dictionary<ItemId, string>();
			s_payCodes.Add(ItemId.item1,"PAYCODE_ITEM1");
			s_payCodes.Add(ItemId.item2,"PAYCODE_ITEM2");
			s_payCodes.Add(ItemId.item3,"PAYCODE_ITEM3");
			s_payCodes.Add(ItemId.item4,"PAYCODE_ITEM4");
			s_payCodes.Add(ItemId.item5,"PAYCODE_ITEM5");
			
			Debug.Log("mm payCodes init finish");
		}
		
		
		
		menu_Gold.text=GlobelValue.SavedCoin+string.Empty;

		// Makes the sound switch icons match the saved background-sound state at startup.
		int State = ZSound.zSound.GetSourceState(SourceType.Bg);

		UpdateSoundState(State);



	}
	
	// Update is called once per frame
	void Update () {
		if (reliefTime>0) {//结束时5s内的倒计时
			reliefTime-=Time.deltaTime;
			// Shows the seconds rounded up, e.g. 4.3 displays 5 and 0.2 displays 1.
			label_ReliefTime.text=string.Empty+((int)reliefTime+1);
		}

		// Fires only once the countdown overshoots zero. ButtonReliveNo resets it to 0, so this
		// runs a single time per countdown.
		if (reliefTime<0) {
			ButtonReliveNo();
		}

		UpdateItemNumber();

	}

	public void UpdateItemNumber(){
		ItemLabel[0].text=GlobelValue.Item1+string.Empty;
		ItemLabel[1].text=GlobelValue.Item2+string.Empty;
		ItemLabel[2].text=GlobelValue.Item3+string.Empty;

	}

	/// <summary>
	/// Freezes play with timeScale 0; the ad and check calls are skipped in the editor.
	/// </summary>
	public void ButtonStop(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelStop.SetActive(true);
		Time.timeScale=0;

		if (!GlobelValue.Unity_Editor) {
			service.CallShowAds ();//弹出暂停键时显示广告
			service.CallCheckAgain();
		}
	}
	
	public void ButtonStopClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelStop.SetActive(false);
		Time.timeScale=1;

	}
	public void ButtonContinue(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelStop.SetActive(false);
		ButtonPanelContinueOpen();//继续游戏

		// timeScale is still 0 from ButtonStop here, so the stamp uses realtimeSinceStartup, which
		// keeps advancing while play is frozen.
		panel_Continue.GetComponent<Panel_Continue>().lastRealTime=Time.realtimeSinceStartup;

	}
	
	
	
	/// <summary>
	/// timeScale is global and survives a scene load, so it is restored before reloading. While
	/// today is after LastZhuanpanAutoOpenDate, each return to the menu bumps record index 3 and
	/// saves the array.
	/// </summary>
	public void ButtonMenu(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		Time.timeScale=1;

		if (System.DateTime.Now.Date>GlobelValue.LastZhuanpanAutoOpenDate.Date) {
			GlobelValue.TheRecordNumber[3]++;
			PlayerPrefsExtend.SetIntArray ("TheRecordNumber",GlobelValue.TheRecordNumber);
		}

		GameMain.GameState=0;
		Application.LoadLevel(Application.loadedLevel);

	}
	public void ButtonChangeSound(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

	}

	public void ButtonStartGame(){
		panelMenu.SetActive(false);
		panelGame.SetActive(true);
		gameMain.StartGame();
	}

	#region 开始选择背景与角色
	public void ButtonOptationOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");
		panelMenu.SetActive(false);
		panelOptation.SetActive(true);
	}

	public void ButtonOptationClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive(true);
		panelOptation.SetActive(false);
	}

	public void ButtonSelectPlayerOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive(false);
		panelPlayer.SetActive(true);

		openInterface=true;
	}

	public void ButtonSelectPlayerClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive(true);
		panelPlayer.SetActive(false);

		openInterface=false;
	}

	public void ButtonSelectSkateboardOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive(false);
		panelSkateboard.SetActive(true);

		openInterface=true;
	}

	public void ButtonSelectSkateboardClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive(true);
		panelSkateboard.SetActive(false);

		openInterface=false;
	}

	#endregion

	#region 商店
	public void ButtonShopOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelShop.SetActive(true);
		panelMenu.SetActive(false);
	}

	/// <summary>
	/// The menu reappears unless the shop was opened from the revive prompt or a menu sub-panel is
	/// open; the openInterface check overrides the first. It also resumes time, which the revive
	/// prompt had frozen.
	/// </summary>
	public void ButtonShopClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelShop.SetActive(false);
		if (endShop==false) {
			panelMenu.SetActive(true);		
		}
		if (openInterface==true) {
			panelMenu.SetActive(false);		
		}
		endShop=false;
		Time.timeScale=1;

	}
	#endregion

	/// <summary>
	/// When VideoAppear is not 1, only entry Indext of endShowGold is shown. Otherwise entries 3
	/// and 4 are shown and 0 to 2 are hidden, so the array needs at least five entries. Starts the
	/// five-second countdown.
	/// </summary>
	public void ShowDiePanel(int Indext){
		endPayGold=Indext; 
		panelRelive.SetActive(true);
		if (GlobelValue.VideoAppear!=1) {
			for (int i=0; i<endShowGold.Length; i++) {
				if (i==Indext) {
					endShowGold[i].SetActive(true);
				}else{
					endShowGold[i].SetActive(false);
				}
			}
		}else{
			endShowGold[0].SetActive(false);
			endShowGold[1].SetActive(false);
			endShowGold[2].SetActive(false);
			endShowGold[3].SetActive(true);
			endShowGold[4].SetActive(true);
		}


		reliefTime=5;
		label_Score.text=string.Empty+(int)gameMain.score;

	}

	public void ShowPanelChest(bool State){
		panel_Chest.SetActive(State);

	}
	
	/// <summary>
	/// PayGold takes a negative amount to charge and reports success; e.g. endPayGold 1 charges
	/// 300. On success the countdown is zeroed so Update will not decline for the player. On
	/// failure or the video path, timeScale 0 makes Time.deltaTime 0, which pauses the countdown
	/// while the prompt or video is up.
	/// </summary>
	public void ButtonReliveYes(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		if (GlobelValue.VideoAppear!=1) {
			int[] PayGold=new int[]{150,300,600};
			bool IsPay=gameMain.PayGold(-PayGold[endPayGold]);
			if (IsPay==true) {
				panelRelive.SetActive(false);
				gameMain.Relief();
				reliefTime=0;			
			}else{
				panel_Prompt.ShowPrompt(Pay_ReLive);
				Time.timeScale=0;
				return;
			}
		}else{
			Time.timeScale=0;
			service.CallVideo(2);//点击复活影视时获取复活机会
		}

		

	}

	/// <summary>
	/// Prompt callback. State 0 resumes time, so the revive countdown carries on. State 1 opens the
	/// shop with endShop set, and closing that shop resumes time.
	/// </summary>
	void Pay_ReLive(int State){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panel_Prompt.SetShow (false);
		switch(State){
		case 0:
			Time.timeScale=1;
			break;
		case 1:
			endShop=true;
			panelShop.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// reliefTime is zeroed after the chain so that Update's below-zero check cannot call this
	/// again on the next frame.
	/// </summary>
	public void ButtonReliveNo(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelRelive.SetActive(false);
		CheckGameEndTask();
		reliefTime=0;//避免重复请求
	}

	IEnumerator GameOverDelay(){
		yield return new WaitForSeconds(2);

	}

	/// <summary>
	/// After completed tasks, the chest panel follows with chestIndext 1, so closing the chest
	/// reaches the end screen.
	/// </summary>
	public void ButtonTaskClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panel_Task.SetActive(false);
		if (taskStateIndext==1)  {
			chestIndext=1;//宝箱结束
			panel_Chest.SetActive(true);
		}

	}
	/// <summary>
	/// for test
	/// </summary>
	public void ButtonTask(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panel_Task.SetActive(true);
	}

	#region 商店开启宝箱
	/// <summary>
	/// Charges 150 gold. On success it records PayChest and opens one chest with chestIndext 0, so
	/// OpenChestEnd only hides the panel. On failure it shows the prompt, whose option 1 reopens
	/// the shop.
	/// </summary>
	public void ShopOpenChest(){
		bool IsPay=gameMain.PayGold(-150);
		if (IsPay==true) {
			PlayerPrefs.SetInt("PayChest",1);
		}else{
			panel_Prompt.ShowPrompt(Shop_Pay);
			return;
		}

		panelChest.SetChestCount(1);
		panel_Chest.SetActive(true);
		chestIndext=0;
	}

	void Shop_Pay(int State){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panel_Prompt.SetShow (false);
		switch(State){
		case 0:
			break;
		case 1:
			panelShop.SetActive(true);
			break;
		}
	}
	#endregion

	#region 任务完成抽奖
	/// <summary>
	/// Matches completed task ids against the four slots and collects slot indices. For example,
	/// slots {4,7,2,9} with completed {7,9} give NewTask {1,3}. If an id sits in two slots, both
	/// are collected.
	/// </summary>
	public void CheckGameEndTask(){//任务

		List<int> taskList= checkTask.CheckHaveTask();
		string taskListText=string.Empty;
		for (int i=0; i<taskList.Count; i++) {
			taskListText+=taskList[i]+",";
		}
		List<int> NewTask=new List<int>();//每完成一个过程任务+1
		for (int i=0;i<taskList.Count;i++){
			for (int j=0;j<taskIndext.Length;j++){
				if (taskList[i]==taskIndext[j]) {
					NewTask.Add(j);
				}
			}
		}
		// Each completed task adds one chest to baoxiangCount; e.g. two tasks plus one chest found
		// give three chests. With none at all, the run ends here directly.
		int AllCount=NewTask.Count+gameMain.baoxiangCount;
		if (AllCount>0) {
			if (NewTask.Count>0) {
				panel_Task.SetActive(true);
				taskStateIndext=1;
			}else{
				chestIndext=1;
				panel_Chest.SetActive(true);
			}
			panelChest.SetChestCount(AllCount);
		}else{
			panel_End.SetActive(true);
			EndShow();	
			gameMain.GameEnd();
			if (!GlobelValue.Unity_Editor) {
				PercentOpenDialog();//开启对话框
				
				service.CallShowAds ();
				service.CallCheckAgain();
			}
		}
		
		// Each completed slot gets the next id. With maxTask at 3 and two slots completed, the
		// slots get 4 and then 5, saved at once under "TaskIndext"+slot.
		for (int i=0; i<NewTask.Count; i++) {//出现新任务
			maxTask+=1;//全局计数+1
			taskItem[NewTask[i]].SetMoveIndext(2);
			newTaskItem[NewTask[i]].SetMoveIndext(1);
			
			int remap=maxTask;
			// From 85 onward, ids are drawn at random across TaskText.taskText instead of counting
			// up.
			if (remap>=85) {
				remap=Random.Range(0,TaskText.taskText.Length);
			}
			PlayerPrefs.SetInt("TaskIndext"+ NewTask[i],remap);
			print("MaxT:"+maxTask +"End:TaskIndext:"+NewTask[i]+","+remap);
			newTaskItem[NewTask[i]].SetIndext(remap);
			
		}

		PlayerPrefs.SetInt("MaxTask",maxTask);

	}

	/// <summary>
	/// Only a chest reached from the end-of-run chain (chestIndext 1) leads on to the end screen,
	/// ads and GameEnd.
	/// </summary>
	public void OpenChestEnd(){
		panel_Chest.SetActive(false);
		if (chestIndext==1) {
			panel_End.SetActive(true);
			EndShow();	
			gameMain.GameEnd();
			if (!GlobelValue.Unity_Editor) {
				PercentOpenDialog();//开启对话框
				service.CallShowAds ();
				service.CallCheckAgain();
			}
		}
	}
	#endregion

	/// <summary>
	/// A score above maxScore is saved first and flagged by endObject[1]; otherwise endObject[0] is
	/// shown. Score and distance are truncated to whole numbers for display.
	/// </summary>
	void EndShow(){
		if (gameMain.score>gameMain.maxScore) {
			gameMain.SetMaxScore((int)gameMain.score);
			endObject[0].gameObject.SetActive(false);
			endObject[1].gameObject.SetActive(true);

		}else{
			endObject[0].gameObject.SetActive(true);
			endObject[1].gameObject.SetActive(false);
		}
		end_Score.text=string.Empty+(int)gameMain.score;
		end_Gold.text=string.Empty+gameMain.addGold;
		end_Dis.text=string.Empty+(int)gameMain.MoveDistance();

	}

	public void ButtonEndMenu(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");
		
		if (System.DateTime.Now.Date>GlobelValue.LastZhuanpanAutoOpenDate.Date) {
			GlobelValue.TheRecordNumber[3]++;
			PlayerPrefsExtend.SetIntArray ("TheRecordNumber",GlobelValue.TheRecordNumber);
		}
		GameMain.GameState=0;
		Application.LoadLevel(Application.loadedLevel);
	
		
	}

	public void ButtonShowBar(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		if (gameMain.showBarValue==1) {
			gameMain.UseShowBar();
		}
	}

	public void ButtonStartAccelearte(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		// Passes 10 here, where the accelerate item passes 5, and hides the prompt at once.
		gameMain.SetAccelerate(true,10);
		startAccelearteObject.transform.position=new Vector3(-50000,0,0);
	}

	public void StartShowAccelearte(){
		//开始加速
		StartCoroutine("StartShowAccelearteTime");
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so pausing during these three seconds keeps the prompt
	/// visible longer.
	/// </summary>
	IEnumerator StartShowAccelearteTime(){
		startAccelearteObject.transform.position=startAccele_Position;
		yield return new WaitForSeconds(3f);
		startAccelearteObject.transform.position=new Vector3(-50000,0,0);
	}

	/// <summary>
	/// Flips between 0 and 1 based on the background-sound state and applies the result to both
	/// background and effects.
	/// </summary>
	public void Button_ChangeSoundState(){
		print("Button_ChangeSoundState");
		int State = ZSound.zSound.GetSourceState(SourceType.Bg);

		if (State == 0) {
			State = 1;
		} else {
			State = 0;
		}
		ZSound.zSound.SetSourceState(SourceType.Bg,State);
		ZSound.zSound.SetSourceState(SourceType.Fx,State);

		UpdateSoundState(State);

	}

	void UpdateSoundState(int State){
		print(State);
		for (int i = 0; i < soundSwitch.Length; i++) {
			soundSwitch[i].SetState(State);
		}
	}

	
	/// <summary>
	/// Looks up the pay code for the current m_payCode and logs the request details; only
	/// mmFunc.order_n issues a call.
	/// </summary>
	void mmHandle(){
		
		string payCode = s_payCodes[m_payCode];
		
		if(payCode == null || payCode == string.Empty)
		{
			Debug.LogError("get item id error!!!!");
			return;
		}
		
		if(null == m_target)
			m_target = this.gameObject;
		
		string mmMethod = m_mmF.ToString();
		Debug.Log("mm function name : " + mmMethod);
		Debug.Log("item id : " + payCode);
		Debug.Log("callBack object name : " + m_target.name);
		Debug.Log("buy count : " + m_count);
		
		switch(m_mmF){
		case mmFunc.order_n:{
			s_jo.Call(mmMethod, payCode, m_target.name, m_count);
		}break;
		}
		
	}

	/// <summary>
	/// Each Pay method records m_payCode before the purchase, because OnOrderSuccess reads it to
	/// decide how much gold to grant.
	/// </summary>
	public void Pay8(){
		m_payCode=ItemId.item1;
		Service.instance.CallPay1 (1);
	}
	public void Pay10(){
		m_payCode=ItemId.item2;
		Service.instance.CallPay2 (1);
	}
	public void Pay15(){
		m_payCode=ItemId.item3;
		Service.instance.CallPay3 (1);
	}
	public void Pay20(){
		m_payCode=ItemId.item4;
		Service.instance.CallPay4 (1);
	}
	public void Pay29(){
		m_payCode=ItemId.item5;
		Service.instance.CallPay5 (1);
	}

	//游戏退出
	public void CloseGame(){
		AndroidJavaClass jc= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("gameExit");


	}


	
	public void OnHasAuth(string msg){}
	
	/// <summary>
	/// Positive PayGold amounts add gold: item1 grants 750, item2 4500, item3 18000, item4 50000
	/// and item5 120000. The grant depends on the last Pay method called.
	/// </summary>
	public void OnOrderSuccess(string msg){//支付后传回值
		
		if (m_payCode==ItemId.item1) {
			gameMain.PayGold(750);
		}else if (m_payCode==ItemId.item2) {
			gameMain.PayGold(4500);
		}else if (m_payCode==ItemId.item3) {
			gameMain.PayGold(18000);
		}else if (m_payCode==ItemId.item4) {
			gameMain.PayGold(50000);
		}else if (m_payCode==ItemId.item5) {
			gameMain.PayGold(120000);

		}
	}
	public void OnOrderFailed(string msg){}
	public void OnQuerySuccess(string msg){}
	public void OnQueryFailed(string msg){}
	public void OnUnsubSuccess(string msg){}
	public void OnUnsubFailde(string msg){}

	#region 抽奖

	public void ButtonPrizeDrawOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive(false);
		panel_PrizeDraw.SetActive(true);

		openInterface=true;
	}

	public void ButtonPrizeDrawClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive(true);
		panel_PrizeDraw.SetActive(false);

		openInterface=false;
	}

	

	#endregion

	public void ButtonCdkeyOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");
		AndroidJavaClass jc= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("show_Ex_Dialog");//点击显示兑换码按钮
		
	}

	public void ButtonVideoOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		service.CallVideo (1);


	}
	public void ButtonCommentOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		service.CallComment (1);


	}

	public void ButtonXinshouOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive (false);
		panel_Xinshou.SetActive (true);

	}

	public void ButtonXinshouGet(){
		Service.instance.CallPay6 (1);

	}

	public void ButtonXinshouClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive (true);
		panel_Xinshou.SetActive (false);
	}

	public void ButtonMoreGameOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		AndroidJavaClass jc= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("JD_MoreGame");//点击更多精彩按钮
	}

	public void ButtonInfoOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive (false);
		panel_Info.SetActive (true);
	}

	public void ButtonInfoClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive (true);
		panel_Info.SetActive (false);
	}

	/// <summary>
	/// An item is used only when its count is positive and its effect is not already active; e.g.
	/// Item1 at 2 with no magnet starts a 15-unit magnet and leaves 1. A count of zero or below is
	/// clamped to 0.
	/// </summary>
	public void ButtonMagentOpen(){
			if (GlobelValue.Item1>0) {
			if (!gameMain.isMagnet) {
				
				gameMain.SetMagnet (true, 15);
				GlobelValue.Item1--;
			} 
		} else {
			GlobelValue.Item1=0;
		}
		ItemLabel [0].text = GlobelValue.Item1+"";
	}

	public void ButtonInvincibleOpen(){
			if (GlobelValue.Item2>0) {
				if (!gameMain.isInvincible) {
	
		gameMain.SetInvincible (true, 30);
		GlobelValue.Item2--;
				}
		} else {
			GlobelValue.Item2=0;
		}
		ItemLabel [1].text = GlobelValue.Item2+"";
	}
	public void ButtonAccelerateOpen(){
			if (GlobelValue.Item3>0) {
			if (!gameMain.isAccelerate) {

					gameMain.SetAccelerate (true, 5);
		GlobelValue.Item3--;
					
			} 
		}else{
			GlobelValue.Item3=0;
		}
		ItemLabel[2].text=GlobelValue.Item3+"";
	}

	/// <summary>
	/// Precent falls in 0 to 99 and Index in 2 to 6, since the integer Random.Range excludes its
	/// upper bound. Index 6 becomes 5 once record index 1 is nonzero. The dialog opens when Precent
	/// is at least GetNoTest_BL; e.g. 30 gives a 70% chance.
	/// </summary>
	void PercentOpenDialog(){
			int Precent=Random.Range (0, 100);
			int Index=Random.Range(2,7);
		if (GlobelValue.TheRecordNumber[1]!=0&&Index==6){
			Index=5;
		}
			if (Precent>=GlobelValue.GetNoTest_BL) {
				AndroidJavaClass jc= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call ("show_Pay_Dialog",Index);
			}
	}

	#region 人品爆棚红包
	public void ButtonHongbaoOpen(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		panelMenu.SetActive (false);
		panel_Hongbao.SetActive (true);
	}

	/// <summary>
	/// Exits only when HongbaoAppear is 1 and exitGame was set. The flag is cleared before the
	/// call.
	/// </summary>
	public void ButtonHongbaoClose(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");
		
		panelMenu.SetActive (true);
		panel_Hongbao.SetActive (false);
		//关闭此页面之后，退出游戏
		if (GlobelValue.HongbaoAppear==1) {
			if (exitGame==true) {
				exitGame=false;
				AndroidJavaClass jc= new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
				jo.Call ("gameExit");
			}
		}
	}
	#endregion
	#region 游戏中暂停界面
	public void ButtonPanelContinueOpen(){
		panel_Continue.SetActive(true);
		
	}
	#endregion

	#region 新手教程

	public void Panel_TurorialOpen(){
		
		panel_Tutorial.SetActive(true);
	}
	
	public void Panel_TutorialClose(){
		
		panel_Tutorial.SetActive(false);
	}
	#endregion
}
