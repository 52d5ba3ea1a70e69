/*
 * Spawns and recycles the track's obstacles, pickups and coins ahead of the player. Every instance
 * comes from per-prefab pools in saveProp through GetProp. On a first run (TheRecordNumber[0] is
 * 0), Start lays out a fixed tutorial course and Update only waits for the player to pass z 500,
 * then bumps and saves that counter. After that, Update runs CheckCar and CheckGold each frame.
 * CheckCar puts a car in one of three lanes, whose x positions come from player.toObject, and
 * CheckProp fills the other lanes at the same z with weighted random picks from GetPropIndext.
 * Coin rows dodge cars by raycasting from each coin spot.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SaveProp{
	/// <summary>
	/// Every instance ever created from one prefab; entries whose isUse is false are free for
	/// GetProp to hand out again.
	/// </summary>
	public List<Prop> haveProp = new List<Prop>();
}
public class PropCenter : MonoBehaviour {
	
	public delegate void AddPropDelegate (PropType State);
	public event AddPropDelegate AddPropEvent;
	
	public GUICamera guiCamera;
	public Panel_Tutorial panel_Tutorial;
	
	public Prop[] propPrefabs;
	/// <summary>
	/// Indexed like propPrefabs: saveProp[i] pools instances of propPrefabs[i], so it needs an
	/// entry for every prefab index requested, including slot 9, which the gold routines ask for.
	/// </summary>
	public SaveProp[] saveProp = new SaveProp[10];		//道具库	十种道具

	public PlayerControl player;
	
	/// <summary>
	/// Z of the last car row; CheckCar moves it on by car_Interval whenever the player gets within
	/// 100 units of it.
	/// </summary>
	public Vector3 farCarPoint;
	/// <summary>
	/// Holds where the last coin row started (z) and the lane x its final coin used, which
	/// ShowPoint writes back.
	/// </summary>
	public Vector3 farGoldPoint;

	public GameMain gameMain;

	public float max_Car_Interval = 50f;
	public float min_Car_Interval = 15f;
	
	/// <summary>
	/// Gap between car rows; it starts at max_Car_Interval and shrinks by 0.5 per second in Update,
	/// so going from 50 to 15 takes 70 seconds.
	/// </summary>
	public float car_Interval;
	
	Vector3 carPoint;
	Vector3 goldPoint;
	
	
	/// <summary>
	/// Coins per row in ShowPoint; at 2.5 apart, 5 coins span 10 units of z.
	/// </summary>
	public int goldCount = 5;
	
	// Use this for initialization
	void Start () {
		// Element 0 of this persisted array is the tutorial counter this class checks and bumps.
		GlobelValue.TheRecordNumber = PlayerPrefsExtend.GetIntArray("TheRecordNumber",0,10);
		
		// The car marker keeps y at 0 while the coin marker keeps the player's height minus 0.8;
		// both start 50 units ahead.
		farCarPoint = new Vector3(player.transform.position.x, 0, player.transform.position.z) + new Vector3(0, 0, 50);
		farGoldPoint = player.transform.position + new Vector3(0, -0.8f, 50);
		
		car_Interval = max_Car_Interval;
		
		// Tutorial course: each panel_Tutorial marker position is pushed 30 units along z, and the
		// second argument picks lane 0, 1 or 2; the three coin rows at the Gold marker hold 6
		// coins each, one per lane.
		if(GlobelValue.TheRecordNumber[0] == 0)
		{
			Create_m_Prop(PropType.Cart, 1, panel_Tutorial.Left.transform.position + new Vector3(0,0,30));
			
			Create_m_Prop(PropType.Cart, 2, panel_Tutorial.Left.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Down, 0, panel_Tutorial.Down.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Cart, 1, panel_Tutorial.Down.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Cart, 2, panel_Tutorial.Down.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Cart, 0, panel_Tutorial.Right.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Cart, 2, panel_Tutorial.Right.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Cart, 0, panel_Tutorial.Up.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Jump, 1, panel_Tutorial.Up.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Cart, 2, panel_Tutorial.Up.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Magnet, 1, panel_Tutorial.Magent.transform.position + new Vector3(0,0,30));
			Create_m_Gold(panel_Tutorial.Gold.transform.position + new Vector3(0,0,30), 0, 6);
			Create_m_Gold(panel_Tutorial.Gold.transform.position + new Vector3(0,0,30), 1, 6);
			Create_m_Gold(panel_Tutorial.Gold.transform.position + new Vector3(0,0,30), 2, 6);
			Create_m_Prop(PropType.Invincible, 1, panel_Tutorial.Invincible.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Fly, 1, panel_Tutorial.Fly.transform.position + new Vector3(0,0,30));
			Create_m_Prop(PropType.Accelerate, 1, panel_Tutorial.Accelerate.transform.position + new Vector3(0,5,30));
			
			guiCamera.Panel_TurorialOpen();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The last step can leave the interval slightly below min_Car_Interval, after which
		// shrinking stops.
		if(car_Interval > min_Car_Interval){
			car_Interval += -Time.deltaTime * 0.5f;
		}
		
		if(GlobelValue.TheRecordNumber[0] == 0)
		{
			// Once the counter is nonzero and saved, the else branch runs from the next frame on,
			// and Start skips the tutorial in later sessions.
			if(player.transform.position.z > 500)
			{
				GlobelValue.TheRecordNumber[0] += 1;
				PlayerPrefsExtend.SetIntArray("TheRecordNumber", GlobelValue.TheRecordNumber);
			}
		}
		else
		{
			// Runs every frame after the tutorial; random spawning happens only in this branch, so
			// none occurs during the tutorial.
			guiCamera.Panel_TutorialClose();
			
			CheckCar();
			CheckGold();
		}
		if(Input.GetKeyDown(KeyCode.F))
		{
			gameMain.SetMagnet(true, 25);
		}
	}
	

	#region 创建  获得  检查赛道 道具
	//从道具仓库获取道具
	public Prop GetProp(int Indext){	return	GetProp(Indext, false);	}
	/// <summary>
	/// Returns the first pooled instance of propPrefabs[Indext] whose isUse is false, or
	/// instantiates one, links it to this center and appends it to the pool. State goes to SetUse
	/// either way; callers using the one-argument overload get false and call SetUse(true) after
	/// positioning.
	/// </summary>
	public Prop GetProp(int Indext,bool State)
	{
		SaveProp saveProp = this.saveProp[Indext];
		
		for (int i = 0; i < saveProp.haveProp.Count; i++)
		{
			if(!saveProp.haveProp[i].isUse)
			{
				//已经存在的道具,为true则重新开始刷新道具速度
				saveProp.haveProp[i].SetUse(State);			return saveProp.haveProp[i];
			}
		}
		
		//如果没有,则创建一个
		Prop prop = Instantiate(propPrefabs[Indext]) as Prop;
		prop.SetPropCenter(this);
		
		prop.SetUse(State);
		
		this.saveProp[Indext].haveProp.Add(prop);
		
		return prop;
	}
	
	//检测汽车生成器
	public void CheckCar()
	{
		// At most one car row per frame; e.g. player at z 120 with the row at z 200 gives a new
		// row at 200 + car_Interval, and a larger lag catches up over later frames.
		if(farCarPoint.z < player.transform.position.z + 100)
		{
			// Only prefab slots 0 to 5 are drawn here, since the int Range excludes its upper
			// bound.
			int indext = Random.Range(0, 6);
			
			Prop prop = GetProp(indext);
			
			Vector3 point;
			
			farCarPoint += new Vector3(0, 0, car_Interval);
			
			point = farCarPoint;
			
			int toIndext = Random.Range(0,3);
			
			// Prefab 0 always takes the middle lane; any other goes to lane 0 or 2, as Range(0,2)
			// yields 0 or 1 and 1 is mapped to 2.
			if(indext == 0)
			{
				toIndext = 1;
			}
			else
			{
				toIndext = Random.Range(0,2);
				if(toIndext == 1)	toIndext += 1;
			}
			
			// The other lanes at the same z are filled before the car itself is placed.
			CheckProp(toIndext,point);
			
			point.x = player.toObject[toIndext].transform.position.x;
			
			prop.transform.position = point;
			prop.SetUse(true);
		}
	}
	/// <summary>
	/// StateIndext is the car's lane. For lane 0 or 2, one Jump or Down prop goes into one of the
	/// other lanes (lane 0 chooses 1 or 2, lane 2 chooses 0 or 1); for lane 1, two picks from the
	/// six-type list go into the lanes in wayIndext; any other value spawns nothing.
	/// </summary>
	public void CheckProp(int StateIndext, Vector3 ToPosition)
	{
		Vector3 point = ToPosition;
		
		int[] propIndext = new int[0];
		int[] wayIndext = new int[0];
		
		if(StateIndext == 0 || StateIndext == 2)
		{
			propIndext = new int[1];
			
			// Only the first two weights are read because two types are passed: a roll in [0.3,
			// 0.6) gives Down, any other roll Jump.
			propIndext[0] = GetPropIndext(propPrefabs, 
				new PropType[2]{PropType.Jump, PropType.Down}
				,new float[3]{0.3f, 0.3f, 0.1f});
		
			wayIndext = new int[1];
			
			if(StateIndext == 0)
			{
				wayIndext[0] = Random.Range(1,3);
			}
			else
			{
				wayIndext[0] = Random.Range(0,2);
			}
		}
		else if(StateIndext == 1)
		{
			propIndext = new int[2];
			
			
			propIndext[0] = GetPropIndext(propPrefabs, 
				new PropType[6]{PropType.Jump, PropType.Down,PropType.Magnet,PropType.Accelerate,PropType.Invincible,PropType.Baoxiang}
					,new float[6]{0.3f, 0.3f, 0.1f, 0.1f, 0.1f, 0.1f});
			propIndext[1] = GetPropIndext(propPrefabs, 
				new PropType[6]{PropType.Jump, PropType.Down,PropType.Magnet,PropType.Accelerate,PropType.Invincible,PropType.Baoxiang}
					,new float[6]{0.3f, 0.3f, 0.1f, 0.1f, 0.1f, 0.1f});
			
				wayIndext = new int[2]{0,1};
			}
			
			
			for (int i = 0; i < propIndext.Length; i++)
			{
				Prop prop = GetProp(propIndext[i]);
				
				point.x = player.toObject[wayIndext[i]].transform.position.x;
			
				
				prop.transform.position = point;
				prop.SetUse(true);
			}
	}
	
	//检测金币生成器
	public void CheckGold()
	{
		// Coin rows come every 50 units of z, at most one per frame, whenever the last row is less
		// than 50 units ahead of the player.
		if(farGoldPoint.z < player.transform.position.z + 50)
		{
			farGoldPoint.z += 50;
			
			ShowPoint(farGoldPoint);
		}
	}
	/// <summary>
	/// Lays goldCount coins 2.5 apart from StartPoint, starting in the lane whose x equals
	/// farGoldPoint.x (where the previous row ended), or the middle lane if none matches.
	/// </summary>
	public void ShowPoint(Vector3 StartPoint)
	{
	
		Vector3 point = StartPoint;
				
		int wayIndext = 1;
		
		for (int i = 0; i < player.toObject.Length; i++)
		{
			if(farGoldPoint.x == player.toObject[i].transform.position.x)
			{
				wayIndext = i;			break;
			}
		}
		
		for (int i = 0; i < goldCount; i++)
		{
			float dis_center = ToCarDistance(point, Vector3.forward);
			float dis_toLeft = ToCarDistance(point, Vector3.left);
			float dis_toRight = ToCarDistance(point, Vector3.right);
			
			// A car less than 2 units straight ahead moves the coin. A side counts as open only
			// when its ray hits a car more than 3 units away; a miss gives -1 and is not open.
			// Both open picks lane 0 or 2 at random, left open picks 0, otherwise 2.
			if(dis_center < 2 && dis_center != -1)
			{
			if(dis_toLeft > 3 && dis_toRight > 3)	{	int co = Random.Range(0,2);		if(co == 0)		wayIndext = 0;else	wayIndext = 2;	}else
			if(dis_toLeft > 3)	{	wayIndext = 0;		}else
			wayIndext = 2;
			}
			
			
			if(wayIndext == 0)	point.x = player.toObject[0].transform.position.x;
			else if(wayIndext == 2)	point.x = player.toObject[2].transform.position.x;
			else point.x = player.toObject[1].transform.position.x;
			
			
			Prop prop = GetProp(9);
			
			prop.transform.position = point;
			prop.SetUse(true);
			
			// The lane chosen for one coin carries over to the next.
			point += new Vector3(0,0,2.5f);
		}
		
		// The next row starts from this lane.
		farGoldPoint.x = point.x;
	}
	//获取前方车辆距离
	float ToCarDistance(Vector3 StartPoint, Vector3 StateDirection){
		
		// Stays -1 unless a car or cart is the first collider along the ray.
		float distance = -1;
		RaycastHit hit = RayPoint(StartPoint, StateDirection);
		if(hit.collider != null){	distance = Vector3.Distance(StartPoint, hit.point);	}
		
		return distance;
	}
	//射线检测返回的信息
	RaycastHit RayPoint(Vector3 StatePosition, Vector3 StateDirection){
		
		RaycastHit hit;
		// Only the first collider hit is examined, so a car behind a coin or other object is not
		// seen; any other hit yields a default RaycastHit whose collider is null.
		if(Physics.Raycast(StatePosition, StateDirection,out hit,10000000))
		{
			Prop prop = hit.collider.GetComponent<Prop>();
			if(prop != null)
			{
				if(prop.propType == PropType.Car || prop.propType == PropType.Cart)
					return	hit;
			}
		}
		
		return new RaycastHit();
	}
	
	//按照概率获取对应类型随机一个
	public int GetPropIndext(Prop[] FormProp, PropType[] State, float[] StateProb)
	{
		// typeIndext[j] collects every prefab index i whose type equals State[j].
		List<int>[] typeIndext = new List<int>[State.Length];
		for (int j = 0; j < typeIndext.Length; j++)
		{
			typeIndext[j] = new List<int>();
		}
	
		for (int i = 0; i < FormProp.Length; i++)
		{
			for (int j = 0; j < State.Length; j++)
			{
				if(FormProp[i].propType == State[j])
					typeIndext[j].Add(i);
			}
		}
	
		int propTypeIndext = 0;
		
		// Weights are summed in order and the first type whose running total exceeds the roll
		// wins; e.g. 0.3, 0.3, 0.1, 0.1, 0.1, 0.1 with roll 0.65 gives the third type. A roll at
		// or above the full sum keeps index 0.
		float rate = Random.Range(0f,1f);
		
		float rateNum = 0f;
		
		for (int i = 0; i < State.Length; i++)
		{
			rateNum += StateProb[i];
			if(rate < rateNum)
			{
				propTypeIndext = i;		break;
			}
		}
		
		// If no prefab of the chosen type exists, Range(0, 0) returns 0 and indexing the empty
		// list throws.
		int indext = Random.Range(0, typeIndext[propTypeIndext].Count);
		
		return	typeIndext[propTypeIndext][indext];
	}
	
	#endregion
	
	#region 动作事件派出器
	/// <summary>
	/// Does nothing when no handler is attached to AddPropEvent.
	/// </summary>
	public void AddProp(PropType State)
	{
		if(AddPropEvent != null)
		{	AddPropEvent(State);	}
	}
	#endregion
	
	#region 在指定位置创建道具
	/// <summary>
	/// Places one prop of the given type in lane wayIndext at ToPosition's y and z. Each branch
	/// asks GetPropIndext for a random prefab of only that type; a type not listed falls back to
	/// prefab 0.
	/// </summary>
	public void Create_m_Prop(PropType type, int wayIndext, Vector3 ToPosition)
	{
		int propIndext = 0;
		
		if(type == PropType.Jump)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Jump}
				,new float[1]{1f});
		}		
		else if(type == PropType.Down)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Down}
				,new float[1]{1f});
		}		
		else if(type == PropType.Fly)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Fly}
				,new float[1]{1f});
		}		
		else if(type == PropType.Magnet)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Magnet}
				,new float[1]{1f});
		}		
		else if(type == PropType.Invincible)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Invincible}
				,new float[1]{1f});
		}		
		else if(type == PropType.Accelerate)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Accelerate}
				,new float[1]{1f});
		}		
		else if(type == PropType.Baoxiang)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Baoxiang}
				,new float[1]{1f});
		}		
		else if(type == PropType.Cart)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Cart}
				,new float[1]{1f});
		}else if(type == PropType.Car)
		{
			propIndext = GetPropIndext(propPrefabs, new PropType[1]{PropType.Car}
				,new float[1]{1f});
		}
		
		Prop prop = GetProp(propIndext);
		
		ToPosition.x = player.toObject[wayIndext].transform.position.x;
		
		prop.transform.position = ToPosition;
		prop.SetUse(true);
		
		if(type == PropType.Cart || type == PropType.Car ){
			prop.speed = 0;
		}
	}	
	/// <summary>
	/// Lays goldNum coins from pool slot 9 in one lane, 2.5 apart; any wayIndext other than 0 or 2
	/// means lane 1, and six coins span 12.5 units of z.
	/// </summary>
	public void Create_m_Gold(Vector3 StartPoint, int wayIndext, int goldNum)
	{
		Vector3 point = StartPoint;
		
		
		if(wayIndext == 0)	point.x = player.toObject[0].transform.position.x;
		else if(wayIndext == 2)	point.x = player.toObject[2].transform.position.x;
		else point.x = player.toObject[1].transform.position.x;
		
		for (int i = 0; i < goldNum; i++)
		{
			Prop prop = GetProp(9);
			
			prop.transform.position = point;
			prop.SetUse(true);
			
			point += new Vector3(0,0,2.5f);
		}
	}
	#endregion
}
