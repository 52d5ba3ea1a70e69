using UnityEngine;

/// <summary>
/// Counts 3 seconds of real time down (Time.timeScale is still 0 from the pause), then resumes the run.
/// </summary>
public class Panel_Continue : MonoBehaviour {

	public float lastRealTime;//打开时的真实时间
	public UILabel label_Time;

	void Update () {
		float passTime = Time.realtimeSinceStartup - lastRealTime;
		if (passTime < 3) {
			label_Time.text = string.Empty + (3 - (int)passTime);//3,2,1
		} else {
			Time.timeScale = 1;
			gameObject.SetActive(false);
		}
	}
}
