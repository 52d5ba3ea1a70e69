using UnityEngine;

/// <summary>
/// Prize wheel: one spin a day; turns about z with falling speed, stops at a random angle, then
/// lets the pointer (Indicator) pick the sector under it.
/// </summary>
public class Jqueryrotate : MonoBehaviour {

	public static Jqueryrotate instance;
	public bool CanGetAward;//Indicator读取并清除

	public UILabel label_Prompt;
	public float startSpeed=720;//度/秒
	public float deceleration=360;//减速度

	float speed;//>0 转动中

	void Awake(){
		instance=this;
	}

	void Update(){
		if (speed>0) {
			transform.Rotate(Vector3.forward,-speed*Time.deltaTime);
			speed-=deceleration*Time.deltaTime;
			if (speed<=0) {
				speed=0;
				CanGetAward=true;
			}
		}
	}

	public void ButtonStartRotate(){
		ZSound.zSound.PlaySound("Button",false,SourceType.Fx,"Sound/");

		if (speed>0) {
			return;
		}
		GlobelValue.ReadLastChoujiangTime();
		if (GlobelValue.LastChoujiangTime.Date>=System.DateTime.Now.Date) {
			label_Prompt.text="今天已抽奖,明天再来";
			return;
		}
		GlobelValue.LastChoujiangTime=System.DateTime.Now;
		GlobelValue.RefreshLastChoujiangTime();
		label_Prompt.text=string.Empty;
		//随机初速度: 停止角度 speed*speed/(2*deceleration) 跨度超过一圈
		speed=Random.Range(startSpeed,startSpeed*2);
	}
}
