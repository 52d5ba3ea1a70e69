using UnityEngine;

// The engine's part of loading the scenes: "Main" (build index 0) built by code as the editor would
// have saved it - objects, components, field values and references - and the empty scene "Null".
public static class Scene
{
	static readonly string[] clips = { "Start", "Run", "Normal", "Left", "Right", "Up_0", "Up_1", "Up_2", "Down_0", "Down_1", "Die_0", "Die_1", "Die_2", "Die_3" };
	static readonly float[] clipLengths = { 0.5f, 0.7f, 0.7f, 0.3f, 0.3f, 0.8f, 0.8f, 1.2f, 0.6f, 0.6f, 1, 1, 1, 1 };

	public static void Register()
	{
		Engine.AddScene("Main", BuildMain);
		Engine.AddScene("Null", () => { });
	}

	static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		go.SetActive(active);
		return go;
	}

	static T C<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	static BoxCollider Box(GameObject go, float cy, float sx, float sy, float sz, bool trigger = true)
	{
		BoxCollider b = C<BoxCollider>(go);
		b.center = new Vector3(0, cy, 0);
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	// A button is named like the method it calls on target.
	static GameObject Btn(GameObject parent, string method, Component target, string tag = null, bool active = true)
	{
		GameObject go = O(method, parent, 0, 0, 0, active);
		UIButtonMessage m = C<UIButtonMessage>(go);
		m.target = target.gameObject;
		m.functionName = method;
		if (tag != null) { go.tag = tag; C<Simple_Anim>(go); }
		return go;
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel l = C<UILabel>(O(name, parent));
		l.text = text;
		return l;
	}

	static GameObject[] Effects(GameObject parent, string name)
	{
		GameObject[] e = new GameObject[6];
		for (int i = 0; i < 6; i++) e[i] = O(name + i, parent, 0, 0, 0, false);
		return e;
	}

	static RemoveProp Remover(GameObject player, string name, GameMain gameMain, float cy, float sy, float z, float sz, params PropType[] types)
	{
		GameObject go = O(name, player, 0, 0, z);
		Box(go, cy, 12, sy, sz);
		RemoveProp r = C<RemoveProp>(go);
		r.gameMain = gameMain;
		r.propType = types;
		return r;
	}

	// A shop row: one ZItem a model, with a lock, the locked/owned/selected looks and a select button.
	static ShowObject Shop(GameObject panel, ShowObject.ShowType type, int count, GameMain gameMain, string select)
	{
		ShowObject show = C<ShowObject>(O("Show" + type, panel));
		show.gameMain = gameMain;
		show.showType = type;
		show.target = gameMain.gameObject;
		show.functionName = select;
		show.control_Direction = true;
		show.showObject = new ZItem[count];
		for (int i = 0; i < count; i++)
		{
			GameObject item = O(type + "" + i, show.gameObject, i * 3);
			ZItem z = show.showObject[i] = C<ZItem>(item);
			z.indext = i;
			z.object_State = new[] { O("Locked", item), O("Owned", item), O("Selected", item) };
			z.object_Lock = O("Lock", item);
			ZRotation spin = C<ZRotation>(O("Model", item));
			spin.y = true;
			spin.speed = 30;
			spin.isWord = true;
			ZButtonMessage b = C<ZButtonMessage>(O(select + i, item));
			C<UIButtonMessage>(b.gameObject);
			b.target = show.gameObject;
			b.function = "ButtonSelect";
			b.indext = i;
		}
		Btn(panel, "ButtonAdd", show);
		Btn(panel, "ButtonReduce", show);
		return show;
	}

	static Prop PropPrefab(int slot, PropType type, PropCenter center, float cy, float sx, float sy, float sz, bool trigger = true, params Vector3[] gold)
	{
		GameObject go = O("Prop" + slot + "_" + type);
		Prop p = C<Prop>(go);
		p.propType = type;
		p.propCenter = center;
		p.meshRenderer = C<MeshRenderer>(go);
		p.SelfCollider = Box(go, cy, sx, sy, sz, trigger);
		p.goldPoint = gold;
		p.normalPoint = new Vector3(0, 0.2f, 0);
		return p;
	}

	static void BuildMain()
	{
		// the track
		Box(O("Ground", null, 0, 0, 0), -0.5f, 30, 1, 1000000, false);
		GameObject[] lanes = { O("Lane0", null, -2.5f), O("Lane1"), O("Lane2", null, 2.5f) };
		Panel_Tutorial tutorial = C<Panel_Tutorial>(O("Tutorial"));
		tutorial.Left = O("Left", tutorial.gameObject, 0, 0, 30);
		tutorial.Down = O("Down", tutorial.gameObject, 0, 0, 60);
		tutorial.Right = O("Right", tutorial.gameObject, 0, 0, 90);
		tutorial.Up = O("Up", tutorial.gameObject, 0, 0, 120);
		tutorial.Magent = O("Magent", tutorial.gameObject, 0, 0, 150);
		tutorial.Gold = O("Gold", tutorial.gameObject, 0, 0, 180);
		tutorial.Invincible = O("Invincible", tutorial.gameObject, 0, 0, 210);
		tutorial.Fly = O("Fly", tutorial.gameObject, 0, 0, 240);
		tutorial.Accelerate = O("Accelerate", tutorial.gameObject, 0, 0, 270);

		// the runner
		GameObject player = O("Player", null, 0, 1, 0);
		player.tag = "Player";
		CharacterController controller = C<CharacterController>(player);
		controller.radius = 0.4f;
		controller.height = 2;
		GameMain gameMain = C<GameMain>(player);
		PlayerControl playerControl = C<PlayerControl>(player);
		GameObject models = O("Players", player);
		PlayerChange playerChange = C<PlayerChange>(models);
		playerChange.gameMain = gameMain;
		playerChange.showPlayer = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject model = playerChange.showPlayer[i] = O("Player" + i, models);
			Animation ani = C<Animation>(model);
			for (int k = 0; k < clips.Length; k++) ani.AddClip(new AnimationClip { name = clips[k], length = clipLengths[k] }, clips[k]);
		}
		ShowObject boards = C<ShowObject>(O("Boards", player));
		boards.showType = ShowObject.ShowType.Null;
		boards.gameMain = gameMain;
		boards.showObject = new ZItem[8];
		for (int i = 0; i < 8; i++) boards.showObject[i] = C<ZItem>(O("Board" + i, boards.gameObject));

		GameObject cam = O("Main Camera", player, 0, 1.5f, 5);
		cam.transform.localRotation = Quaternion.Euler(10, 180, 0);
		C<Camera>(cam);
		StartCamera startCamera = C<StartCamera>(cam);
		startCamera.gamePosition = new Vector3(0, 3, -7);
		startCamera.gameRotation = new Vector3(15, 0, 0);

		// behind the runner: one remover counts the dodged, one further back recycles the rest
		RemoveProp dodged = Remover(player, "RemoveDodged", gameMain, 0, 10, -6, 1, PropType.Jump, PropType.Down, PropType.Car, PropType.Cart);
		Remover(player, "RemoveAll", gameMain, 0, 20, -12, 1);
		RemoveProp relief = Remover(player, "RemoveRelief", gameMain, 0, 10, 5, 30);
		// the boost's red collider sits above coin and pickup height
		RemoveProp boost = Remover(player, "RemoveAccelerate", gameMain, 0.9f, 2.2f, 8, 16);

		// the menus
		GameObject gui = O("GUI", null, -1000, 1000);
		GUICamera guiCamera = C<GUICamera>(gui);
		GameObject service = O("Service");
		Service serviceC = C<Service>(service);
		serviceC.playerControl = playerControl;
		serviceC.guiCamera = guiCamera;
		ZSound zSound = C<ZSound>(O("ZSound"));

		PropCenter propCenter = C<PropCenter>(O("PropCenter"));
		propCenter.guiCamera = guiCamera;
		propCenter.panel_Tutorial = tutorial;
		propCenter.player = playerControl;
		propCenter.gameMain = gameMain;
		Prop car = PropPrefab(0, PropType.Car, propCenter, 1, 2, 2, 4, false);
		car.tag = "PropCar";
		car.speed = 5;
		car.Baoxiang = O("Baoxiang", car.gameObject, 0, 2.5f);
		car.Magent = O("Magent", car.gameObject, 0, 2.5f);
		car.Invincible = O("Invincible", car.gameObject, 0, 2.5f);
		car.Accelerate = O("Accelerate", car.gameObject, 0, 2.5f);
		Vector3[] arc = { new Vector3(0, 1.5f, -2), new Vector3(0, 2, 0), new Vector3(0, 1.5f, 2) };
		propCenter.propPrefabs = new[] {
			car,
			PropPrefab(1, PropType.Cart, propCenter, 0.75f, 2, 1.5f, 2, false),
			PropPrefab(2, PropType.Jump, propCenter, 0.5f, 2, 1, 0.5f, true, arc),
			PropPrefab(3, PropType.Down, propCenter, 2, 2, 1.4f, 0.5f),
			PropPrefab(4, PropType.Fly, propCenter, 0.25f, 2, 0.5f, 1, true, new Vector3(0, 3, 6), new Vector3(0, 5, 10), new Vector3(0, 6, 14), new Vector3(0, 5, 18), new Vector3(0, 3, 22)),
			PropPrefab(5, PropType.Baoxiang, propCenter, 0.35f, 1, 0.7f, 1),
			PropPrefab(6, PropType.Magnet, propCenter, 0.35f, 1, 0.7f, 1),
			PropPrefab(7, PropType.Accelerate, propCenter, 0.35f, 1, 0.7f, 1),
			PropPrefab(8, PropType.Invincible, propCenter, 0.35f, 1, 0.7f, 1),
			PropPrefab(9, PropType.Gold, propCenter, 0.1f, 1, 0.8f, 1) };
		foreach (Prop p in propCenter.propPrefabs) Engine.Prefab(p.gameObject);

		playerControl.controller = controller;
		playerControl.panel_tutorial = tutorial;
		playerControl.toObject = lanes;
		playerControl.jumpVelocity = 8;
		playerControl.gravityDown = 20;
		playerControl.startSpeed = 10;
		playerControl.ani = playerChange.showPlayer[0].GetComponent<Animation>();
		playerControl.guiCamera = guiCamera;
		playerControl.gameMain = gameMain;

		gameMain.service = serviceC;
		gameMain.playerControl = playerControl;
		gameMain.guiCamera = guiCamera;
		gameMain.startCamera = startCamera;
		gameMain.addGoldShow = C<ParticleSystem>(O("AddGoldShow", player));
		gameMain.playerChange = playerChange;
		gameMain.showSkateboard = boards;
		gameMain.remProp = relief.GetComponent<BoxCollider>();
		gameMain.remProp.enabled = false;
		gameMain.remPropAccelerate = boost.GetComponent<BoxCollider>();
		gameMain.remPropAccelerate.enabled = false;
		gameMain.magent_Object = Effects(player, "Magent");
		gameMain.accelerate_Object = Effects(player, "Accelerate");
		gameMain.invincible_Object = Effects(player, "Invincible");
		gameMain.particleAccelerate = C<ParticleSystem>(O("ParticleAccelerate", player));
		gameMain.particle_Invincible = C<ParticleSystem>(O("ParticleInvincible", player));

		CheckTask checkTask = C<CheckTask>(O("CheckTask"));
		checkTask.gameMain = gameMain;
		checkTask.playerControl = playerControl;
		checkTask.propCenter = propCenter;
		checkTask.removeProp = dodged;

		ZCheckData checkData = C<ZCheckData>(O("ZCheckData"));
		checkData.endTime = new[] { 2027, 8, 1 };
		checkData.sceneName = "Null";

		// the GUI: each panel is a child named like its GUICamera field
		guiCamera.gameMain = gameMain;
		guiCamera.service = serviceC;
		GameObject menu = guiCamera.panelMenu = O("panelMenu", gui);
		C<UILabel>(O("Title", menu)).text = "Runner";
		menu.transform.GetChild(0).gameObject.tag = "Title";
		C<Simple_Anim>(menu.transform.GetChild(0).gameObject);
		ZMesh quad = C<ZMesh>(O("Background", menu));
		quad.size = new Vector2(2, 1);
		guiCamera.menu_Gold = Label(menu, "menu_Gold");
		Btn(menu, "ButtonStartGame", guiCamera, "PlayBtn");
		Btn(menu, "ButtonOptationOpen", guiCamera);
		Btn(menu, "ButtonSelectPlayerOpen", guiCamera);
		Btn(menu, "ButtonSelectSkateboardOpen", guiCamera);
		Btn(menu, "ButtonShopOpen", guiCamera);
		Btn(menu, "ButtonPrizeDrawOpen", guiCamera);
		Btn(menu, "ButtonCdkeyOpen", guiCamera);
		Btn(menu, "ButtonMoreGameOpen", guiCamera);
		Btn(menu, "ButtonInfoOpen", guiCamera);
		guiCamera.Button_Video = Btn(menu, "ButtonVideoOpen", guiCamera, null, false);
		guiCamera.Button_Comment = Btn(menu, "ButtonCommentOpen", guiCamera, null, false);
		guiCamera.Button_Xinshou = Btn(menu, "ButtonXinshouOpen", guiCamera, "GiftPackage");
		guiCamera.Button_Hongbao = Btn(menu, "ButtonHongbaoOpen", guiCamera, null, false);

		GameObject game = guiCamera.panelGame = O("panelGame", gui, 0, 0, 0, false);
		guiCamera.game_Score = Label(game, "game_Score", "0");
		guiCamera.game_Gold = Label(game, "game_Gold", "0");
		Btn(game, "ButtonStop", guiCamera);
		GameObject bar = Btn(game, "ButtonShowBar", guiCamera);
		ShowBar showBar = gameMain.showBar = C<ShowBar>(bar);
		showBar.slider = C<UISlider>(bar);
		showBar.fullSprite = C<UISprite>(O("Full", bar));
		guiCamera.ItemLabel = new[] {
			Label(Btn(game, "ButtonMagentOpen", guiCamera), "Item1"),
			Label(Btn(game, "ButtonInvincibleOpen", guiCamera), "Item2"),
			Label(Btn(game, "ButtonAccelerateOpen", guiCamera), "Item3") };
		guiCamera.startAccelearteObject = Btn(game, "ButtonStartAccelearte", guiCamera);
		Panel_Particle particle = guiCamera.panel_Particle = C<Panel_Particle>(O("panel_Particle", gui));
		particle.invincibleObject = O("InvincibleBreak", particle.gameObject, 0, 0, 0, false);

		GameObject stop = guiCamera.panelStop = O("panelStop", gui, 0, 0, 0, false);
		Btn(stop, "ButtonStopClose", guiCamera);
		Btn(stop, "ButtonContinue", guiCamera);
		Btn(stop, "ButtonMenu", guiCamera);
		GameObject optation = guiCamera.panelOptation = O("panelOptation", gui, 0, 0, 0, false);
		Btn(optation, "ButtonOptationClose", guiCamera);
		StatusSwitch sound = C<StatusSwitch>(Btn(optation, "Button_ChangeSoundState", guiCamera));
		sound.stateObject = new[] { O("SoundOff", sound.gameObject), O("SoundOn", sound.gameObject) };
		guiCamera.soundSwitch = new[] { sound };

		GameObject players = guiCamera.panelPlayer = O("panelPlayer", gui, 0, 0, 0, false);
		Btn(players, "ButtonSelectPlayerClose", guiCamera);
		GameObject skateboards = guiCamera.panelSkateboard = O("panelSkateboard", gui, 0, 0, 0, false);
		Btn(skateboards, "ButtonSelectSkateboardClose", guiCamera);
		gameMain.showObject = new[] {
			Shop(players, ShowObject.ShowType.Player, 6, gameMain, "SelectPlayer"),
			Shop(skateboards, ShowObject.ShowType.Skateboard, 8, gameMain, "SelectSkateboard") };

		GameObject shop = guiCamera.panelShop = O("panelShop", gui, 0, 0, 0, false);
		foreach (string pay in new[] { "Pay8", "Pay10", "Pay15", "Pay20", "Pay29" }) Btn(shop, pay, guiCamera, "ButtonPurchase");
		Btn(shop, "ShopOpenChest", guiCamera);
		Btn(shop, "ButtonShopClose", guiCamera);

		GameObject relive = guiCamera.panelRelive = O("panelRelive", gui, 0, 0, 0, false);
		guiCamera.label_ReliefTime = Label(relive, "label_ReliefTime");
		guiCamera.label_Score = Label(relive, "label_Score");
		guiCamera.endShowGold = new GameObject[5];
		string[] prices = { "150", "300", "600", "Video", "Video" };
		for (int i = 0; i < 5; i++) guiCamera.endShowGold[i] = Label(relive, "ReliveCost" + i, prices[i]).gameObject;
		Btn(relive, "ButtonReliveYes", guiCamera);
		Btn(relive, "ButtonReliveNo", guiCamera);

		GameObject task = guiCamera.panel_Task = O("panel_Task", gui, 0, 0, 0, false);
		guiCamera.taskItem = new TaskItem[4];
		guiCamera.newTaskItem = new TaskItem[4];
		for (int i = 0; i < 8; i++)
		{
			TaskItem item = C<TaskItem>(O((i < 4 ? "Task" : "NewTask") + i % 4, task, i < 4 ? 0 : 600, -60 * (i % 4)));
			item.label_Task = Label(item.gameObject, "label_" + item.name);
			item.showPosition = new Vector3(0, -60 * (i % 4), 0);
			item.hidePosition = new Vector3(600, -60 * (i % 4), 0);
			if (i < 4) guiCamera.taskItem[i] = item; else guiCamera.newTaskItem[i - 4] = item;
		}
		Btn(task, "ButtonTaskClose", guiCamera, "ButtonOK");
		guiCamera.checkTask = checkTask;

		GameObject chest = guiCamera.panel_Chest = O("panel_Chest", gui, 0, 0, 0, false);
		Panel_Chest panelChest = guiCamera.panelChest = C<Panel_Chest>(chest);
		panelChest.guiCamera = guiCamera;
		panelChest.gameMain = gameMain;
		panelChest.label_Count = Label(chest, "label_Count");
		panelChest.label_Reward = Label(chest, "label_Reward");
		panelChest.rewards = new ChestReward[11];
		int[] gold = { 100, 200, 500, 0, 0, 0, 300, 0, 1000, 50, 2000 };
		for (int i = 0; i < 11; i++)
		{
			ChestReward r = panelChest.rewards[i] = new ChestReward { gold = gold[i], item1 = i == 3 || i == 7 ? 1 : 0, item2 = i == 4 || i == 7 ? 1 : 0, item3 = i == 5 || i == 7 ? 1 : 0 };
			r.text = r.gold > 0 ? "+" + r.gold + " gold" : "+" + (i == 7 ? "1 each item" : "1 item" + (i - 2));
		}
		Btn(chest, "ButtonOpenChest", panelChest);

		GameObject end = guiCamera.panel_End = O("panel_End", gui, 0, 0, 0, false);
		guiCamera.end_Score = Label(end, "end_Score");
		guiCamera.end_Gold = Label(end, "end_Gold");
		guiCamera.end_Dis = Label(end, "end_Dis");
		guiCamera.endObject = new[] { Label(end, "Record", "").gameObject, Label(end, "NewRecord", "New record!").gameObject };
		guiCamera.panel_End_CommentBtn = Btn(end, "ButtonCommentOpen", guiCamera, null, false);
		Btn(end, "ButtonEndMenu", guiCamera);

		GameObject cont = guiCamera.panel_Continue = O("panel_Continue", gui, 0, 0, 0, false);
		C<Panel_Continue>(cont).label_Time = Label(cont, "label_Time");

		// the prize wheel: ten sectors at 36 degree steps, the pointer fixed above them
		GameObject draw = guiCamera.panel_PrizeDraw = O("panel_PrizeDraw", gui, 0, 0, 0, false);
		Jqueryrotate wheel = C<Jqueryrotate>(O("Wheel", draw));
		wheel.label_Prompt = Label(draw, "label_Prompt");
		for (int i = 0; i < 10; i++)
		{
			float a = i * 36 * Mathf.PI / 180;
			GameObject sector = O("collider" + (i + 1), wheel.gameObject, 100 * (float)System.Math.Sin(a), 100 * (float)System.Math.Cos(a));
			sector.transform.localRotation = Quaternion.Euler(0, 0, -i * 36);
			Box(sector, 0, 60, 10, 1);
		}
		GameObject pointer = O("Pointer", draw, 0, 100);
		Box(pointer, 0, 2, 2, 1);
		Indicator indicator = panelChest.indicator = C<Indicator>(pointer);
		indicator.guiCamrea = guiCamera;
		Btn(draw, "ButtonStartRotate", wheel);
		Btn(draw, "ButtonPrizeDrawClose", guiCamera);

		GameObject xinshou = guiCamera.panel_Xinshou = O("panel_Xinshou", gui, 0, 0, 0, false);
		Btn(xinshou, "ButtonXinshouGet", guiCamera);
		Btn(xinshou, "ButtonXinshouClose", guiCamera);
		guiCamera.panel_Hongbao = O("panel_Hongbao", gui, 0, 0, 0, false);
		Btn(guiCamera.panel_Hongbao, "ButtonHongbaoClose", guiCamera);
		guiCamera.panel_Info = O("panel_Info", gui, 0, 0, 0, false);
		Btn(guiCamera.panel_Info, "ButtonInfoClose", guiCamera);
		guiCamera.panel_Tutorial = O("panel_Tutorial", gui, 0, 0, 0, false);
		ZPanel_Prompt prompt = guiCamera.panel_Prompt = C<ZPanel_Prompt>(O("panel_Prompt", gui, 0, 0, 0, false));
		Btn(prompt.gameObject, "Button_Back", prompt);
		Btn(prompt.gameObject, "Button_Pay", prompt);
	}
}
