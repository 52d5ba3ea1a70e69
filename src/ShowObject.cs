/*
 * Shows one ZItem at a time from a list, stepping with buttons or, when control_Direction is set,
 * with the player's left and right control events. showType decides whether each item gets a
 * string from ZGameClass player or skateboard data and which GameMain selection is marked.
 * ButtonSelect sends the chosen index to target under functionName.
 */
using UnityEngine;

public class ShowObject : MonoBehaviour {
	
	public enum ShowType{
		Player, Skateboard, Null
	}
	
	public GameMain gameMain;
	public ZItem[] showObject;
	
	
	public	int showIndext;
	public	GameObject target;
	public	string functionName;
	public	ShowType showType;
	
	public bool control_Direction;
	
	void Awake () {
		Update_State();
		
		if(control_Direction){
			// Awake uses the inspector-set gameMain, since Start replaces it with a scene search
			// only later.
			gameMain.playerControl.ControlEvent += Control_Direction_Event;
		}
	}
	
	void Start () {
		gameMain = FindObjectOfType(typeof(GameMain)) as GameMain;
		UpdateShowState();
	}
	void Update_State(){
		for (int i = 0; i < showObject.Length; i++)
		{	
			string state = string.Empty;
			switch (showType)
			{
				case ShowType.Player:
					state = ZGameClass.GetPlayer(i);
				
					break;
				case ShowType.Skateboard:
					state = ZGameClass.GetSkateboard(i);
				
					break;
			}
			
			// Items of type Null are left untouched.
			if(showType != ShowType.Null)
			showObject[i].ShowIndext(state);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	

	/// <summary>
	/// Activates only the item at StateIndext; an out-of-range index hides them all.
	/// </summary>
	public void ShowIndext(int StateIndext){
		showIndext = StateIndext;
		
		for (int i = 0; i < showObject.Length; i++)
		{
			if(i == StateIndext)
			{
				showObject[i].gameObject.SetActive(true);
			}else
			{
				showObject[i].gameObject.SetActive(false);
			}
		}
		
	}
	public void OnEnable(){
		ShowIndext(showIndext);
	}
	
	public void ButtonAdd()
	{
		// Clamped at the last item here and at 0 in ButtonReduce.
		if(showIndext < showObject.Length - 1)
		{	showIndext ++ ; }
		
		ShowIndext(showIndext);
	}
	public void ButtonReduce()
	{
		if(showIndext > 0)
		{	showIndext -- ; }
		
		ShowIndext(showIndext);
	}
	
	public void ButtonSelect(int Indext)
	{
		if(target != null)
		{
			target.SendMessage(functionName, Indext);
		}
	}
	
	public void UpdateShowState(){
		
		Update_State();
		
		for (int i = 0; i < showObject.Length; i++)
		{
			switch (showType)
			{
			case ShowType.Player:
				showObject[i].SetSelect(gameMain.select_Player);
				
				break;
			case ShowType.Skateboard:
				showObject[i].SetSelect(gameMain.select_Skateboard);
				
				break;
			}
		}
	}
	
/*	private函数*/
	
	
	void Control_Direction_Event(Control_Direction State)
	{
		Debug.LogError(State);
		// Left steps forward through the list and Right steps back.
		switch (State)
		{
			case Control_Direction.Left:
				ButtonAdd();
				break;
			case Control_Direction.Right:
				ButtonReduce();
				break;
		}
	}
	
	
}
