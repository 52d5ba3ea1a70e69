/*
 * Spins the object each frame about the chosen axes at speed degrees per second. A timed show sets
 * a speed, waits, then stops and restores the rotation saved at Start.
 */
using UnityEngine;
using System.Collections;

public class ZRotation : MonoBehaviour {

	public bool x;
	public bool y;
	public bool z;

	public float speed;

	protected Quaternion startRotation;

	//是否为物品选择旋转
	public bool isWord;

	// Use this for initialization
	void Start () {

		startRotation = transform.rotation;
	
	}
	
	// Update is called once per frame
	void Update () {


		if (isWord) {

			// x uses Vector3.left, so a positive speed turns about the negative x axis.
			if (x) {
			
				transform.Rotate (Vector3.left, Time.deltaTime * speed);

			}

			if (y) {
			
				transform.Rotate (Vector3.up, Time.deltaTime * speed);

			}

			if (z) {
			
				transform.Rotate (Vector3.forward, Time.deltaTime * speed);

			}

		} else {
		
			if (x) {

				transform.Rotate (Vector3.left, Time.deltaTime * speed);
				
			}
			
			if (y) {

				transform.Rotate (Vector3.up, Time.deltaTime * speed);
				
			}
			
			if (z) {

				transform.Rotate (Vector3.forward, Time.deltaTime * speed);
				
			}
		}

	}

	public void StartState(){

		transform.rotation = startRotation;

	}

	public void StartShow(float ShowTime,float Speed){

		// Stopping earlier shows means a new call restarts the wait instead of an older one
		// zeroing speed too early.
		StopAllCoroutines ();

		StartCoroutine (WaitTimeShow (ShowTime, Speed));

	}

	IEnumerator WaitTimeShow(float ShowTime,float Speed){

		speed = Speed;

		yield return new WaitForSeconds (ShowTime);

		speed = 0;

			StartState ();

	}

}
