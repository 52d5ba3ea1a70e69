/*
 * ShowPrompt stores a callback and shows the panel; the back and pay buttons report 0 and 1 to it.
 */
using UnityEngine;

public class ZPanel_Prompt : MonoBehaviour {

	public delegate void Pay_Result(int State);

	/// <summary>
	/// Replaced on each ShowPrompt call.
	/// </summary>
	public Pay_Result pay_Result=null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Button_Back(){

		if (pay_Result != null) {
		
			pay_Result (0);

		}

	}

	public void Button_Pay(){

		if (pay_Result != null) {

			pay_Result (1);

		}

	}

	public void ShowPrompt(Pay_Result State){

		pay_Result = State;

		SetShow (true);

	}

	public void SetShow(bool State){

		gameObject.SetActive (State);

	}


}
