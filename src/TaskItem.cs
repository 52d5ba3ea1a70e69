using UnityEngine;

/// <summary>
/// One mission line on the task panel.
/// </summary>
public class TaskItem : MonoBehaviour {

	public UILabel label_Task;
	public Vector3 showPosition;//显示时的位置 (localPosition)
	public Vector3 hidePosition;//隐藏时的位置
	public float moveTime = 0.5f;

	public void SetIndext(int Indext){
		label_Task.text = TaskText.taskText[Indext];
	}

	/// <summary>
	/// 1: a new mission slides in; 2: a completed one slides out.
	/// </summary>
	public void SetMoveIndext(int State){
		switch (State) {
		case 1:
			transform.localPosition = hidePosition;
			TweenPosition.Begin(gameObject, moveTime, showPosition);
			break;
		case 2:
			TweenPosition.Begin(gameObject, moveTime, hidePosition);
			break;
		}
	}
}
