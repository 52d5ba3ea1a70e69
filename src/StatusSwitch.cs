using UnityEngine;

/// <summary>
/// A two-look switch, e.g. the sound button.
/// </summary>
public class StatusSwitch : MonoBehaviour {

	public GameObject[] stateObject;//0:关 1:开

	public void SetState(int State){
		for (int i = 0; i < stateObject.Length; i++) {
			stateObject[i].SetActive(i == State);
		}
	}
}
