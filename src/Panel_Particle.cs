/*
 * Shows invincibleObject for ShowTime seconds of scaled time through a coroutine; when calls
 * overlap, the first one to finish hides it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Effects shown during a run.
/// </summary>
public class Panel_Particle : MonoBehaviour {

	public GameObject invincibleObject;//无敌被撞破的特效

	public void ShowInvincible(float ShowTime){
		StartCoroutine(ShowInvincibleTime(ShowTime));
	}

	IEnumerator ShowInvincibleTime(float ShowTime){
		invincibleObject.SetActive(true);
		yield return new WaitForSeconds(ShowTime);
		invincibleObject.SetActive(false);
	}
}
