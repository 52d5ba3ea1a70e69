using UnityEngine;

/// <summary>
/// Shows the selected character model and gives its Animation to PlayerControl.
/// </summary>
public class PlayerChange : MonoBehaviour {

	public GameObject[] showPlayer;//人物模型，与价格表一一对应
	public GameMain gameMain;

	void Start () {
		ChangeShowPlayer(gameMain.select_Player);
	}

	public void ChangeShowPlayer(int Indext){
		for (int i = 0; i < showPlayer.Length; i++) {
			showPlayer[i].SetActive(i == Indext);
		}
		gameMain.playerControl.SetAni(showPlayer[Indext].GetComponent<Animation>());
	}
}
