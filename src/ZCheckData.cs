using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Loads sceneName once the current local date reaches endTime, read as year, month, day; endTime
/// needs at least three entries.
/// </summary>
public class ZCheckData : MonoBehaviour {

	public int[] endTime;//结束时间

	public string sceneName;

	// Use this for initialization
	void Start () {

		DateTime dt = DateTime.Now;

		int nYear = dt.Year;//年
		int nMonth = dt.Month;//月
		int nDay = dt.Day;//日

		// Compared field by field: e.g. endTime {2024,5,10} switches on the 10th of May itself,
		// since the day test uses >=.
		if (nYear > endTime[0]) {
			
			ToNull ();

		} else if (nYear == endTime[0] && nMonth > endTime[1]) {

			ToNull ();

		} else if (nYear == endTime[0] && endTime[1] == nMonth) {

			if (nDay >= endTime[2]) {
			
				ToNull ();
			
			}

		}

	}

	void ToNull(){

		// Asynchronous load, so this scene keeps running until the new one is ready.
		SceneManager.LoadSceneAsync(sceneName);

	}

	// Update is called once per frame
	void Update () {
	
	}

}
