using UnityEngine;

/// <summary>
/// Track markers of the tutorial run.
/// </summary>
public class Panel_Tutorial : MonoBehaviour {

	public GameObject Left;
	public GameObject Down;
	public GameObject Right;
	public GameObject Up;
	public GameObject Magent;
	public GameObject Gold;
	public GameObject Invincible;
	public GameObject Fly;
	public GameObject Accelerate;
}
