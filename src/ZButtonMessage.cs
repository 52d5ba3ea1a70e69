/*
 * Each frame, even in the editor, a sibling UIButtonMessage is pointed at ButtonSelect here, which
 * relays the click as function(indext) to target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ZButtonMessage : MonoBehaviour {

	public GameObject target;

	public string function;

	public int indext = 0;

	public UIButtonMessage uiBut;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		CheckState ();
	
	}
		
	void CheckState(){

		// Runs only until a UIButtonMessage is found.
		if(uiBut == null){

			uiBut = GetComponent<UIButtonMessage> ();

			if (uiBut != null) {
				uiBut.target = this.gameObject;
				uiBut.functionName = "ButtonSelect";
			}
		}

	}

	public void ButtonSelect(){

		if (target != null) {

			target.SendMessage (function, indext);

		}

	}

}
