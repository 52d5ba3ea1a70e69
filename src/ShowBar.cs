/*
 * Flashes the full-bar sprite while the slider is at 1: alpha falls by 2 per second, and on
 * reaching 0 it jumps back to 1, a half-second cycle. Below full, alpha is 0.
 */
using UnityEngine;

public class ShowBar : MonoBehaviour {
	
	public UISlider slider;
	public UISprite fullSprite;
	
	public float showA;
	float preValueA;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		CheckShowA();
	}
	void CheckShowA(){
		if(slider.sliderValue == 1)
		{
			showA -= Time.deltaTime * 2;
			if(showA <= 0)	showA =	1;
		}else
		{
			showA = 0;
		}
		
		// The color is written only when alpha has changed.
		if(preValueA != showA)
		{	preValueA = showA;
			Color C = fullSprite.color;
			C.a = showA;
			fullSprite.color = C;
		}
	}
	
	public void SetSlider(float State){
		slider.sliderValue = State;
	}
}
