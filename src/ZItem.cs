/*
 * Shows one of several state objects for an item and toggles a lock. The last state other than 2
 * is remembered, so SetSelect can switch to state 2 for the matching index and back otherwise.
 */
using UnityEngine;

public class ZItem : MonoBehaviour {

	//状态物体索引
	public int indext = 0;

	//所有状态物体
	public GameObject[] object_State;

	//是否输出信息
	public bool isPrint = false;

	//保存状态
	public int saveState = 0;

	//锁的状态物体
	public GameObject object_Lock;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// 显示索引对应的物体
	/// </summary>
	/// <param name="State">索引.</param>
	public void ShowIndext(string State){

		// State must parse as an integer, or int.Parse throws.
		ShowObject (int.Parse(State));

	}

	void ShowObject(int State){

		if (isPrint) {

		}

		if (State == 0) {

			if(object_Lock!=null){

				object_Lock.SetActive (true);

			}

		} else {

			if(object_Lock!=null){

				object_Lock.SetActive (false);

			}

		}

		// State 2 is the selection view, so it never replaces the saved state.
		if (State != 2) {
		
			saveState = State;
			
		}

		for (int p = 0; p < object_State.Length; p++) {

			if (State == p) {

				object_State [p].SetActive (true);

			} else {

				object_State [p].SetActive (false);

			}

		}

	}

	public void SetSelect(int State){
		
		if (State == indext) {
			
			ShowObject (2);
			
		} else {
			
			ShowObject (saveState);
			
		}
		
	}


}
