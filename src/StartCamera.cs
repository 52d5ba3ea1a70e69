using UnityEngine;

/// <summary>
/// On the camera: moves it from its menu pose to the run pose when a run starts.
/// </summary>
public class StartCamera : MonoBehaviour {

	public Vector3 gamePosition;//游戏中的位置 (localPosition)
	public Vector3 gameRotation;//游戏中的角度
	public float showTime = 1;

	public void StartGame(bool State){
		if (State) {
			TweenPosition.Begin(gameObject, showTime, gamePosition);
			TweenRotation.Begin(gameObject, showTime, Quaternion.Euler(gameRotation));
		}
	}
}
