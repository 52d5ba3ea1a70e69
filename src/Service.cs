/*
 * Bridges the game and the Android activity. Each Call method gets the current activity through
 * Unity's UnityPlayer class and invokes a named Java method; the Get methods take string results
 * and apply them. Pending requests are kept in order_num (purchases), order_num1 (videos) and
 * order_num2 (review dialog); a success grants the matching reward and resets the slot to 99. Flag
 * results are parsed into GlobelValue fields.
 */
using UnityEngine;

public class Service : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so it is null before this component's Start has run.
	/// </summary>
	public static Service instance;

	public PlayerControl playerControl;
	public GUICamera guiCamera;

	/// <summary>
	/// The pending purchase: 1 to 6 after a CallPay, 99 when none.
	/// </summary>
	private int order_num = 99;

	/// <summary>
	/// Pending video and review request codes; 99 means none.
	/// </summary>
	public int order_num1 = 99;
	public int order_num2 = 99;

	
	void Start () {
		instance = this;
		

		// Loads the same record array PropCenter uses; index 1 is set when purchase 6 succeeds.
		GlobelValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber", 0, 10);

	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Each CallPay variant stores its own order number before calling SDKPay, so a later callback
	/// rewards whichever variant ran last; index is passed through unchanged.
	/// </summary>
	public void CallPay1(int index) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		 order_num = 1;
		jo.Call("SDKPay", index, order_num);
	}
	public void CallPay2(int index) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		 order_num = 2;
		jo.Call("SDKPay", index, order_num);
	}
	public void CallPay3(int index) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		 order_num = 3;
		jo.Call("SDKPay", index, order_num);
	}
	public void CallPay4(int index) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		 order_num = 4;
		jo.Call("SDKPay", index, order_num);
	}
	public void CallPay5(int index) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		 order_num = 5;
		jo.Call("SDKPay", index, order_num);
	}
	public void CallPay6(int index) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		order_num = 6;
		guiCamera.ButtonXinshouClose();
		jo.Call("SDKPay", index, order_num);
	}
	/// <summary>
	/// str must parse as a boolean or bool.Parse throws. On false, nothing is granted and order_num
	/// is not reset.
	/// </summary>
	public void GetPayCallback(string str) {
		bool bobool = bool.Parse(str);
		if(bobool) {

			if(order_num == 1) {
				GameMain.Instance.ChangeGold(750);
			}else if(order_num == 2) {
				GameMain.Instance.ChangeGold(4500);
			}else if(order_num == 3) {
			    GameMain.Instance.ChangeGold(18000);
			}else if(order_num == 4) {
				GameMain.Instance.ChangeGold(50000);
			}else if(order_num == 5) {
				GameMain.Instance.ChangeGold(120000);
			}else if(order_num == 6) {
				GameMain.Instance.ChangeGold(300);
				//新手礼包
				GlobelValue.TheRecordNumber[1] = 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobelValue.TheRecordNumber);
				guiCamera.Button_Xinshou.SetActive(false);
			}
		    order_num = 99;
		}
	}

	//进入菜单界面调用
	public void CallInMenu() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("in_Maps_Screen");
	}
	//进入游戏界面调用
	public void CallInGame() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");	
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("in_Game_Screen");
	}

	//退出和暂停界面激励广告
	//传入1：金币奖励  2：免费复活  3：金色昆虫
	public void CallVideo(int num) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	 	order_num1 = num;
		jo.Call("show_Inter_Video_Ad", order_num1);
	}
	//广告完成回调函数
	public void GetVideoCallback(string str) {
		// Only codes 1 and 2 grant anything; the revive path hides the relive panel, calls Relief,
		// clears reliefTime and resumes time at scale 1.
		if(bool.Parse(str)) {
			if(order_num1 == 1) {
				GameMain.Instance.ChangeGold(50);
			}else if(order_num1 == 2){
				guiCamera.panelRelive.SetActive(false);
				guiCamera.gameMain.Relief();
				guiCamera.reliefTime = 0f;

				Time.timeScale = 1;
			}else if(order_num1 == 3){
			   
		}
	       order_num1 = 99;
		}
	}

	//进入菜单界面 也有可能退出到菜单暂停界面调用
	//传入1：金币奖励
	public void CallComment(int num) {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		 order_num2 = num;
		jo.Call("show_Cm_Dialog", order_num2);
	}
	//好评完成回调
	public void GetCmCallback(string str) {

		if(bool.Parse(str)) {
			if(order_num2 == 1) {
				GameMain.Instance.ChangeGold(500);
			}
	        order_num2 = 99;
			
			// After a successful review, the button visibility flag is requested again.
			CallCommentAppeared();

		}

	}
	//获取视频是否显示
	public void CallVideoAppeared() {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_Show_Video_Button");
	}
	public void GetValueOfVideoCallback(string str) {
		// Stored as sent; int.Parse throws on non-numeric text.
		GlobelValue.VideoAppear = int.Parse(str);
	}
	//获取好评是否显示
	public void CallCommentAppeared() {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_Show_Cm_Button");
	}
	public void GetValueOfCommentCallback(string str) {
		GlobelValue.CommentAppear = int.Parse(str);
	}
	//获取红包是否显示
	public void CallHongbaoAppear() {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_Show_Hb_Button");
	}
	public void GetValueOfHongbaoCallback(string str) {
		GlobelValue.HongbaoAppear = int.Parse(str);
	}
	//兑换礼品码
	public void CallCdkey() {
		 AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		 AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		 jo.Call("show_Ex_Dialog");
	}
	/// <summary>
	/// Success only asks for get_Ex_ID; the reward itself is applied in GetEx_ID.
	/// </summary>
	public void GetExCallback(string str) {
		bool bobool = bool.Parse(str);
		if(bobool) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("get_Ex_ID");
	    }
	}
	/// <summary>
	/// Codes 1 to 6 grant gold, item increments or both; any other code grants nothing.
	/// </summary>
	public void GetEx_ID(string str) {
		int num = int.Parse(str);
		if(num == 1) {
			GameMain.Instance.ChangeGold(100);
		}else if(num == 2) {
			GlobelValue.Item1 ++;
			GlobelValue.Item2 ++;
			GlobelValue.Item3 ++;
		}else if(num == 3) {
			GlobelValue.Item1 += 2;
			GlobelValue.Item2 += 2;
			GlobelValue.Item3 += 2;
		}else if(num == 4) {
			GameMain.Instance.ChangeGold(200);
		}else if(num == 5) {
			GlobelValue.Item1 ++;
			GlobelValue.Item2 ++;
			GlobelValue.Item3 ++;
			GameMain.Instance.ChangeGold(200);
		}else if(num == 6) {
			GlobelValue.Item1 += 3;
			GlobelValue.Item2 += 3;
			GlobelValue.Item3 += 3;
		}
	}

	public void CallGetNoTest()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_NoTest");
	}
	//获取审核情况  留服还是关服
	public void GetScaleCallback(string str) {
		int valueint = int.Parse(str);
		// Any value other than 1 sets GetNoTest to false.
		if(valueint == 1) {
			GlobelValue.GetNoTest = true;
		}else{
			GlobelValue.GetNoTest = false;
		}
	}
	//广告显示比例
	public void CallGetNoTest_BL() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("get_NoTest_BL");
	}
	//获取广告显示百分比
	public void GetPercentCallback(string str) {
		GlobelValue.GetNoTest_BL = int.Parse(str);
	}
	//调用广告平台 插页广告
	public void CallShowAds() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("show_Inter_Ad");
	}



	public void CallCheckAgain() {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("checkSendFlag_Again");
	}

	//app退出
	//判断当前状态
	//1，菜单界面时退出
	//2，游戏界面时退出
	public void GameExit() {
		// In the menu, a HongbaoAppear of 1 sets exitGame and shows the Hongbao panel instead of
		// exiting; otherwise the native gameExit runs. In a game, ButtonStop runs only while the
		// player is alive; other states do nothing.
		if(GameMain.Instance.curState == State.Menu) {
			//红包推广开关  生效 且 有新红包
			if(GlobelValue.HongbaoAppear == 1) {
				guiCamera.exitGame = true;
				guiCamera.panelMenu.SetActive(false);
				guiCamera.panel_Hongbao.SetActive(true);
			}else{
				guiCamera.panelMenu.SetActive(true);	
			    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			    jo.Call("gameExit");
			}
			
		}else if(GameMain.Instance.curState == State.Game) {
			if(!playerControl.isDie) {
				guiCamera.ButtonStop();
			}
		}
	}


}
