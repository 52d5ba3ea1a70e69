using UnityEngine;

/// <summary>
/// 宝箱奖励: one row of the reward table, indexed by award number.
/// </summary>
[System.Serializable]
public class ChestReward {
	public int gold;
	public int item1;
	public int item2;
	public int item3;
	public string text;
}

/// <summary>
/// Chest panel: opens the chests left one by one, or grants the prize wheel's award, showing each
/// reward; the click after the last one closes the panel.
/// </summary>
public class Panel_Chest : MonoBehaviour {

	public GUICamera guiCamera;
	public GameMain gameMain;
	public Indicator indicator;
	public UILabel label_Count;
	public UILabel label_Reward;
	public ChestReward[] rewards;

	int chestCount;//剩余宝箱
	int openCount;//本次开启数

	public void SetChestCount(int Count){
		chestCount=Count;
		openCount=0;
		label_Count.text=string.Empty+chestCount;
		label_Reward.text=string.Empty;
	}

	public void ButtonOpenChest(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		if (indicator.isJquery) {//转盘奖励
			GetReward(rewards[indicator.award_orderNum]);
			indicator.isJquery=false;
		}else if (chestCount>0) {
			chestCount-=1;
			GetReward(rewards[Random.Range(0,rewards.Length)]);
			PlayerPrefs.SetInt("OpenChest",PlayerPrefs.GetInt("OpenChest")+1);
			openCount+=1;
			if (openCount>PlayerPrefs.GetInt("MaxOpenChest")) {
				PlayerPrefs.SetInt("MaxOpenChest",openCount);
			}
		}else{//看过最后的奖励
			guiCamera.OpenChestEnd();
		}
	}

	void GetReward(ChestReward Reward){
		if (Reward.gold>0) {
			gameMain.ChangeGold(Reward.gold);
		}
		GlobelValue.Item1+=Reward.item1;
		GlobelValue.Item2+=Reward.item2;
		GlobelValue.Item3+=Reward.item3;
		label_Reward.text=Reward.text;
		label_Count.text=string.Empty+chestCount;
	}
}
