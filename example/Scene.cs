/*
 * Builds the scenes in code instead of loading them from files. Register gives Engine one builder
 * per scene name, and Host.Start calls it before it loads "Main". BuildMain creates objects top
 * down through small helpers that place each child at a local position under its parent and add
 * components, then fills every serialized field and cross reference by hand. An object must
 * therefore exist before another takes a reference to it, which is why the GUICamera and
 * PropCenter come before the panels and prefabs that point at them. Buttons are named after the
 * method they call, and that is the name the "click" command looks for.
 */
using UnityEngine;

// The engine's part of loading the scenes: "Main" (build index 0) built by code as the editor would
// have saved it - objects, components, field values and references - and the empty scene "Null".
public static class Scene
{
	/// <summary>
	/// Clip names added to every runner model; each index pairs with the same index in clipLengths,
	/// so the two arrays must stay the same length, 14 each.
	/// </summary>
	static readonly string[] clips = { "Start", "Run", "Normal", "Left", "Right", "Up_0", "Up_1", "Up_2", "Down_0", "Down_1", "Die_0", "Die_1", "Die_2", "Die_3" };
	/// <summary>
	/// Lengths in seconds, matched by index: "Up_2" at index 7 lasts 1.2 s.
	/// </summary>
	static readonly float[] clipLengths = { 0.5f, 0.7f, 0.7f, 0.3f, 0.3f, 0.8f, 0.8f, 1.2f, 0.6f, 0.6f, 1, 1, 1, 1 };

	public static void Register()
	{
		Engine.AddScene("Main", BuildMain);
		// The "Null" builder adds nothing, so loading that scene gives a scene with no objects.
		Engine.AddScene("Null", () => { });
	}

	static GameObject NewObject(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		// worldPositionStays is false and the local position is set afterwards, so x, y and z are
		// relative to the parent; with no parent they are world coordinates.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		// An object created inactive also hides its buttons and labels from Host's commands, which
		// need activeInHierarchy.
		go.SetActive(active);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>
	/// The box is centred cy above the object's origin, so cy 1 with sy 2 spans heights 0 to 2. It
	/// is a trigger unless false is passed, as for the solid car and cart.
	/// </summary>
	static BoxCollider Box(GameObject go, float cy, float sx, float sy, float sz, bool trigger = true)
	{
		BoxCollider b = Add<BoxCollider>(go);
		b.center = new Vector3(0, cy, 0);
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	// A button is named like the method it calls on target.
	static GameObject Btn(GameObject parent, string method, Component target, string tag = null, bool active = true)
	{
		// Naming the object after the method lets "click ButtonStartGame" find it; when two panels
		// have a button with the same name, Host takes the first one that is visible.
		GameObject go = NewObject(method, parent, 0, 0, 0, active);
		UIButtonMessage m = Add<UIButtonMessage>(go);
		m.target = target.gameObject;
		m.functionName = method;
		// A tag also brings a Simple_Anim component; untagged buttons get none.
		if (tag != null) { go.tag = tag; Add<Simple_Anim>(go); }
		return go;
	}

	static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel l = Add<UILabel>(NewObject(name, parent));
		l.text = text;
		return l;
	}

	static GameObject[] Effects(GameObject parent, string name)
	{
		GameObject[] e = new GameObject[6];
		// Six inactive children named name plus index, e.g. "Magent0" to "Magent5".
		for (int i = 0; i < 6; i++) e[i] = NewObject(name + i, parent, 0, 0, 0, false);
		return e;
	}

	static RemoveProp Remover(GameObject player, string name, GameMain gameMain, float cy, float sy, float z, float sz, params PropType[] types)
	{
		// The remover is a child of the player at local z, so it moves with the runner. Its box is
		// 12 wide, spanning x -6 to 6, which covers all three lanes at -2.5, 0 and 2.5.
		GameObject go = NewObject(name, player, 0, 0, z);
		Box(go, cy, 12, sy, sz);
		RemoveProp r = Add<RemoveProp>(go);
		r.gameMain = gameMain;
		// With no types passed this is an empty array, as for "RemoveAll".
		r.propType = types;
		return r;
	}

	// A shop row: one ZItem a model, with a lock, the locked/owned/selected looks and a select button.
	static ShowObject Shop(GameObject panel, ShowObject.ShowType type, int count, GameMain gameMain, string select)
	{
		// The row is named "Show" plus the type, e.g. "ShowPlayer".
		ShowObject show = Add<ShowObject>(NewObject("Show" + type, panel));
		show.gameMain = gameMain;
		show.showType = type;
		show.target = gameMain.gameObject;
		show.functionName = select;
		show.control_Direction = true;
		show.showObject = new ZItem[count];
		for (int i = 0; i < count; i++)
		{
			// Items sit 3 units apart along x and are named type plus index, e.g. "Skateboard7"
			// for the eighth board at x 21.
			GameObject item = NewObject(type + "" + i, show.gameObject, i * 3);
			ZItem z = show.showObject[i] = Add<ZItem>(item);
			z.indext = i;
			// object_State is read by index: 0 is the locked look, 1 owned, 2 selected.
			z.object_State = new[] { NewObject("Locked", item), NewObject("Owned", item), NewObject("Selected", item) };
			z.object_Lock = NewObject("Lock", item);
			ZRotation spin = Add<ZRotation>(NewObject("Model", item));
			spin.y = true;
			spin.speed = 30;
			spin.isWord = true;
			// The select button is named select plus index, e.g. "SelectPlayer2". The
			// UIButtonMessage added next is what Host's click requires to find it, while
			// ZButtonMessage carries the ButtonSelect call and the item index.
			ZButtonMessage b = Add<ZButtonMessage>(NewObject(select + i, item));
			Add<UIButtonMessage>(b.gameObject);
			b.target = show.gameObject;
			b.function = "ButtonSelect";
			b.indext = i;
		}
		// Both shop panels get a ButtonAdd and ButtonReduce with these names; only the pair under
		// an active panel passes Host's visibility check.
		Btn(panel, "ButtonAdd", show);
		Btn(panel, "ButtonReduce", show);
		return show;
	}

	// A mission row: its label, shown at x 0 and hidden at x 600.
	static TaskItem Task(GameObject panel, string name, int row, float x)
	{
		// Rows are 60 units apart going down, so row 2 sits at y -120.
		TaskItem item = Add<TaskItem>(NewObject(name, panel, x, -60 * row));
		item.label_Task = Label(item.gameObject, "label_" + name);
		// The two positions differ only in x: row 1 shows at (0, -60) and hides at (600, -60).
		item.showPosition = new Vector3(0, -60 * row, 0);
		item.hidePosition = new Vector3(600, -60 * row, 0);
		return item;
	}

	static Prop PropPrefab(int slot, PropType type, PropCenter center, float cy, float sx, float sy, float sz, bool trigger = true, params Vector3[] gold)
	{
		// Named by slot and type, e.g. "Prop4_Fly".
		GameObject go = NewObject("Prop" + slot + "_" + type);
		Prop p = Add<Prop>(go);
		p.propType = type;
		p.propCenter = center;
		p.meshRenderer = Add<MeshRenderer>(go);
		p.SelfCollider = Box(go, cy, sx, sy, sz, trigger);
		// The coin layout for this prop; with no points passed it is an empty array.
		p.goldPoint = gold;
		p.normalPoint = new Vector3(0, 0.2f, 0);
		return p;
	}

	static void BuildMain()
	{
		// the track
		Box(NewObject("Ground", null, 0, 0, 0), -0.5f, 30, 1, 1000000, false);
		// Three lanes at x -2.5, 0 and 2.5, handed to PlayerControl as toObject in that left to
		// right order.
		GameObject[] lanes = { NewObject("Lane0", null, -2.5f), NewObject("Lane1"), NewObject("Lane2", null, 2.5f) };
		Panel_Tutorial tutorial = Add<Panel_Tutorial>(NewObject("Tutorial"));
		// The tutorial markers stand 30 units apart along z, from Left at 30 to Accelerate at 270.
		tutorial.Left = NewObject("Left", tutorial.gameObject, 0, 0, 30);
		tutorial.Down = NewObject("Down", tutorial.gameObject, 0, 0, 60);
		tutorial.Right = NewObject("Right", tutorial.gameObject, 0, 0, 90);
		tutorial.Up = NewObject("Up", tutorial.gameObject, 0, 0, 120);
		tutorial.Magent = NewObject("Magent", tutorial.gameObject, 0, 0, 150);
		tutorial.Gold = NewObject("Gold", tutorial.gameObject, 0, 0, 180);
		tutorial.Invincible = NewObject("Invincible", tutorial.gameObject, 0, 0, 210);
		tutorial.Fly = NewObject("Fly", tutorial.gameObject, 0, 0, 240);
		tutorial.Accelerate = NewObject("Accelerate", tutorial.gameObject, 0, 0, 270);

		// the runner
		GameObject player = NewObject("Player", null, 0, 1, 0);
		player.tag = "Player";
		// With the player at y 1, a height of 2 puts the capsule from y 0 to 2, resting on the
		// ground box whose top is at y 0 (centre -0.5, height 1).
		CharacterController controller = Add<CharacterController>(player);
		controller.radius = 0.4f;
		controller.height = 2;
		GameMain gameMain = Add<GameMain>(player);
		PlayerControl playerControl = Add<PlayerControl>(player);
		GameObject models = NewObject("Players", player);
		PlayerChange playerChange = Add<PlayerChange>(models);
		playerChange.gameMain = gameMain;
		playerChange.showPlayer = new GameObject[6];
		// Six runner models, each holding all 14 clips.
		for (int i = 0; i < 6; i++)
		{
			GameObject model = playerChange.showPlayer[i] = NewObject("Player" + i, models);
			Animation ani = Add<Animation>(model);
			for (int k = 0; k < clips.Length; k++) ani.AddClip(new AnimationClip { name = clips[k], length = clipLengths[k] }, clips[k]);
		}
		ShowObject boards = Add<ShowObject>(NewObject("Boards", player));
		boards.showType = ShowObject.ShowType.Null;
		boards.gameMain = gameMain;
		// Eight board items without lock or state objects, unlike the shop rows.
		boards.showObject = new ZItem[8];
		for (int i = 0; i < 8; i++) boards.showObject[i] = Add<ZItem>(NewObject("Board" + i, boards.gameObject));

		// At local z 5 with a 180 degree yaw the camera faces back along -z at the runner, tilted
		// 10 degrees down.
		GameObject cam = NewObject("Main Camera", player, 0, 1.5f, 5);
		cam.transform.localRotation = Quaternion.Euler(10, 180, 0);
		Add<Camera>(cam);
		StartCamera startCamera = Add<StartCamera>(cam);
		startCamera.gamePosition = new Vector3(0, 3, -7);
		startCamera.gameRotation = new Vector3(15, 0, 0);

		// behind the runner: one remover counts the dodged, one further back recycles the rest
		RemoveProp dodged = Remover(player, "RemoveDodged", gameMain, 0, 10, -6, 1, PropType.Jump, PropType.Down, PropType.Car, PropType.Cart);
		// RemoveAll sits at z -12, six units behind RemoveDodged at -6, and is 20 tall against 10.
		Remover(player, "RemoveAll", gameMain, 0, 20, -12, 1);
		// The relief box spans z -10 to 20 around the runner (centre 5, depth 30); it is switched
		// off below.
		RemoveProp relief = Remover(player, "RemoveRelief", gameMain, 0, 10, 5, 30);
		// the boost's red collider sits above coin and pickup height
		RemoveProp boost = Remover(player, "RemoveAccelerate", gameMain, 0.9f, 2.2f, 8, 16);

		// the menus
		GameObject gui = NewObject("GUI", null, -1000, 1000);
		GUICamera guiCamera = Add<GUICamera>(gui);
		GameObject service = NewObject("Service");
		Service serviceC = Add<Service>(service);
		serviceC.playerControl = playerControl;
		serviceC.guiCamera = guiCamera;
		ZSound zSound = Add<ZSound>(NewObject("ZSound"));

		// PropCenter has to exist before the prefabs, since each Prop stores it.
		PropCenter propCenter = Add<PropCenter>(NewObject("PropCenter"));
		propCenter.guiCamera = guiCamera;
		propCenter.panel_Tutorial = tutorial;
		propCenter.player = playerControl;
		propCenter.gameMain = gameMain;
		// Solid box centred 1 up and 2 high, so the car's roof is at y 2.
		Prop car = PropPrefab(0, PropType.Car, propCenter, 1, 2, 2, 4, false);
		car.tag = "PropCar";
		car.speed = 5;
		// The four children sit at y 2.5, half a unit above the car's roof.
		car.Baoxiang = NewObject("Baoxiang", car.gameObject, 0, 2.5f);
		car.Magent = NewObject("Magent", car.gameObject, 0, 2.5f);
		car.Invincible = NewObject("Invincible", car.gameObject, 0, 2.5f);
		car.Accelerate = NewObject("Accelerate", car.gameObject, 0, 2.5f);
		// The jump prop's coins arc over it: heights 1.5, 2 and 1.5 at z -2, 0 and 2.
		Vector3[] arc = { new Vector3(0, 1.5f, -2), new Vector3(0, 2, 0), new Vector3(0, 1.5f, 2) };
		// The array index equals the slot in each prefab's name, 0 for the car to 9 for gold. The
		// Fly prefab's coins rise and fall every 4 units from z 6 to 22, peaking at height 6.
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
		// Each prefab goes to Engine.Prefab only after all its fields are set.
		foreach (Prop p in propCenter.propPrefabs) Engine.Prefab(p.gameObject);

		playerControl.controller = controller;
		playerControl.panel_tutorial = tutorial;
		playerControl.toObject = lanes;
		playerControl.jumpVelocity = 8;
		playerControl.gravityDown = 20;
		playerControl.startSpeed = 10;
		// Only the first model's Animation is wired to PlayerControl.
		playerControl.ani = playerChange.showPlayer[0].GetComponent<Animation>();
		playerControl.guiCamera = guiCamera;
		playerControl.gameMain = gameMain;

		gameMain.service = serviceC;
		gameMain.playerControl = playerControl;
		gameMain.guiCamera = guiCamera;
		gameMain.startCamera = startCamera;
		gameMain.addGoldShow = Add<ParticleSystem>(NewObject("AddGoldShow", player));
		gameMain.playerChange = playerChange;
		gameMain.showSkateboard = boards;
		// The relief and boost removers are reached through their colliders, which start disabled.
		gameMain.remProp = relief.GetComponent<BoxCollider>();
		gameMain.remProp.enabled = false;
		gameMain.remPropAccelerate = boost.GetComponent<BoxCollider>();
		gameMain.remPropAccelerate.enabled = false;
		// Three sets of six inactive effect objects, one set each for magnet, accelerate and
		// invincible.
		gameMain.magent_Object = Effects(player, "Magent");
		gameMain.accelerate_Object = Effects(player, "Accelerate");
		gameMain.invincible_Object = Effects(player, "Invincible");
		gameMain.particleAccelerate = Add<ParticleSystem>(NewObject("ParticleAccelerate", player));
		gameMain.particle_Invincible = Add<ParticleSystem>(NewObject("ParticleInvincible", player));

		CheckTask checkTask = Add<CheckTask>(NewObject("CheckTask"));
		checkTask.gameMain = gameMain;
		checkTask.playerControl = playerControl;
		checkTask.propCenter = propCenter;
		// CheckTask reads dodges from RemoveDodged, the remover limited to Jump, Down, Car and
		// Cart.
		checkTask.removeProp = dodged;

		ZCheckData checkData = Add<ZCheckData>(NewObject("ZCheckData"));
		checkData.endTime = new[] { 2027, 8, 1 };
		// Refers to the empty scene registered in Register.
		checkData.sceneName = "Null";

		// the GUI: each panel is a child named like its GUICamera field
		guiCamera.gameMain = gameMain;
		guiCamera.service = serviceC;
		// panelMenu starts active, as does panel_Particle; every other panel is created inactive.
		GameObject menu = guiCamera.panelMenu = NewObject("panelMenu", gui);
		Add<UILabel>(NewObject("Title", menu)).text = "Runner";
		// GetChild(0) is the Title label only because it was the first child added to menu; adding
		// anything before it would tag the wrong object.
		menu.transform.GetChild(0).gameObject.tag = "Title";
		Add<Simple_Anim>(menu.transform.GetChild(0).gameObject);
		ZMesh quad = Add<ZMesh>(NewObject("Background", menu));
		quad.size = new Vector2(2, 1);
		// Since gui sits at x -1000, a menu child at local x 0 is at world x -1000, above the
		// -10000 cutoff in Host's Visible check.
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
		// The Video, Comment and Hongbao buttons start inactive, so "click" cannot reach them
		// until something activates them; Xinshou starts active with the GiftPackage tag.
		guiCamera.Button_Video = Btn(menu, "ButtonVideoOpen", guiCamera, null, false);
		guiCamera.Button_Comment = Btn(menu, "ButtonCommentOpen", guiCamera, null, false);
		guiCamera.Button_Xinshou = Btn(menu, "ButtonXinshouOpen", guiCamera, "GiftPackage");
		guiCamera.Button_Hongbao = Btn(menu, "ButtonHongbaoOpen", guiCamera, null, false);

		GameObject game = guiCamera.panelGame = NewObject("panelGame", gui, 0, 0, 0, false);
		guiCamera.game_Score = Label(game, "game_Score", "0");
		guiCamera.game_Gold = Label(game, "game_Gold", "0");
		Btn(game, "ButtonStop", guiCamera);
		// The ShowBar button also carries the ShowBar, its slider and a "Full" sprite child, and
		// GameMain holds it as showBar.
		GameObject bar = Btn(game, "ButtonShowBar", guiCamera);
		ShowBar showBar = gameMain.showBar = Add<ShowBar>(bar);
		showBar.slider = Add<UISlider>(bar);
		showBar.fullSprite = Add<UISprite>(NewObject("Full", bar));
		// Labels Item1 to Item3 are children of the magnet, invincible and accelerate buttons, in
		// that order in ItemLabel.
		guiCamera.ItemLabel = new[] {
			Label(Btn(game, "ButtonMagentOpen", guiCamera), "Item1"),
			Label(Btn(game, "ButtonInvincibleOpen", guiCamera), "Item2"),
			Label(Btn(game, "ButtonAccelerateOpen", guiCamera), "Item3") };
		guiCamera.startAccelearteObject = Btn(game, "ButtonStartAccelearte", guiCamera);
		Panel_Particle particle = guiCamera.panel_Particle = Add<Panel_Particle>(NewObject("panel_Particle", gui));
		particle.invincibleObject = NewObject("InvincibleBreak", particle.gameObject, 0, 0, 0, false);

		GameObject stop = guiCamera.panelStop = NewObject("panelStop", gui, 0, 0, 0, false);
		Btn(stop, "ButtonStopClose", guiCamera);
		Btn(stop, "ButtonContinue", guiCamera);
		Btn(stop, "ButtonMenu", guiCamera);
		GameObject optation = guiCamera.panelOptation = NewObject("panelOptation", gui, 0, 0, 0, false);
		Btn(optation, "ButtonOptationClose", guiCamera);
		StatusSwitch sound = Add<StatusSwitch>(Btn(optation, "Button_ChangeSoundState", guiCamera));
		// stateObject index 0 is SoundOff and 1 is SoundOn.
		sound.stateObject = new[] { NewObject("SoundOff", sound.gameObject), NewObject("SoundOn", sound.gameObject) };
		guiCamera.soundSwitch = new[] { sound };

		GameObject players = guiCamera.panelPlayer = NewObject("panelPlayer", gui, 0, 0, 0, false);
		Btn(players, "ButtonSelectPlayerClose", guiCamera);
		GameObject skateboards = guiCamera.panelSkateboard = NewObject("panelSkateboard", gui, 0, 0, 0, false);
		Btn(skateboards, "ButtonSelectSkateboardClose", guiCamera);
		// showObject order: the player row first, the skateboard row second.
		gameMain.showObject = new[] {
			Shop(players, ShowObject.ShowType.Player, 6, gameMain, "SelectPlayer"),
			Shop(skateboards, ShowObject.ShowType.Skateboard, 8, gameMain, "SelectSkateboard") };

		GameObject shop = guiCamera.panelShop = NewObject("panelShop", gui, 0, 0, 0, false);
		// Five purchase buttons named Pay8 to Pay29, all tagged ButtonPurchase, each calling the
		// GUICamera method of its own name.
		foreach (string pay in new[] { "Pay8", "Pay10", "Pay15", "Pay20", "Pay29" }) Btn(shop, pay, guiCamera, "ButtonPurchase");
		Btn(shop, "ShopOpenChest", guiCamera);
		Btn(shop, "ButtonShopClose", guiCamera);

		GameObject relive = guiCamera.panelRelive = NewObject("panelRelive", gui, 0, 0, 0, false);
		guiCamera.label_ReliefTime = Label(relive, "label_ReliefTime");
		guiCamera.label_Score = Label(relive, "label_Score");
		guiCamera.endShowGold = new GameObject[5];
		string[] prices = { "150", "300", "600", "Video", "Video" };
		// Labels ReliveCost0 to ReliveCost4 show prices[i]; the last two read "Video".
		for (int i = 0; i < 5; i++) guiCamera.endShowGold[i] = Label(relive, "ReliveCost" + i, prices[i]).gameObject;
		Btn(relive, "ButtonReliveYes", guiCamera);
		Btn(relive, "ButtonReliveNo", guiCamera);

		GameObject task = guiCamera.panel_Task = NewObject("panel_Task", gui, 0, 0, 0, false);
		guiCamera.taskItem = new TaskItem[4];
		guiCamera.newTaskItem = new TaskItem[4];
		// Both sets share rows 0 to 3; current tasks start at x 0 and new ones at x 600.
		for (int i = 0; i < 4; i++) guiCamera.taskItem[i] = Task(task, "Task" + i, i, 0);
		for (int i = 0; i < 4; i++) guiCamera.newTaskItem[i] = Task(task, "NewTask" + i, i, 600);
		Btn(task, "ButtonTaskClose", guiCamera, "ButtonOK");
		guiCamera.checkTask = checkTask;

		GameObject chest = guiCamera.panel_Chest = NewObject("panel_Chest", gui, 0, 0, 0, false);
		Panel_Chest panelChest = guiCamera.panelChest = Add<Panel_Chest>(chest);
		panelChest.guiCamera = guiCamera;
		panelChest.gameMain = gameMain;
		panelChest.label_Count = Label(chest, "label_Count");
		panelChest.label_Reward = Label(chest, "label_Reward");
		panelChest.rewards = new[] {
			new ChestReward { gold = 100, text = "+100 gold" },
			new ChestReward { gold = 200, text = "+200 gold" },
			new ChestReward { gold = 500, text = "+500 gold" },
			new ChestReward { item1 = 1, text = "+1 item1" },
			new ChestReward { item2 = 1, text = "+1 item2" },
			new ChestReward { item3 = 1, text = "+1 item3" },
			new ChestReward { gold = 300, text = "+300 gold" },
			new ChestReward { item1 = 1, item2 = 1, item3 = 1, text = "+1 each item" },
			new ChestReward { gold = 1000, text = "+1000 gold" },
			new ChestReward { gold = 50, text = "+50 gold" },
			new ChestReward { gold = 2000, text = "+2000 gold" } };
		Btn(chest, "ButtonOpenChest", panelChest);

		GameObject end = guiCamera.panel_End = NewObject("panel_End", gui, 0, 0, 0, false);
		guiCamera.end_Score = Label(end, "end_Score");
		guiCamera.end_Gold = Label(end, "end_Gold");
		guiCamera.end_Dis = Label(end, "end_Dis");
		// endObject[0] is an empty "Record" label and [1] reads "New record!".
		guiCamera.endObject = new[] { Label(end, "Record", "").gameObject, Label(end, "NewRecord", "New record!").gameObject };
		// A ButtonCommentOpen also exists on the menu; both copies start inactive.
		guiCamera.panel_End_CommentBtn = Btn(end, "ButtonCommentOpen", guiCamera, null, false);
		Btn(end, "ButtonEndMenu", guiCamera);

		GameObject cont = guiCamera.panel_Continue = NewObject("panel_Continue", gui, 0, 0, 0, false);
		Add<Panel_Continue>(cont).label_Time = Label(cont, "label_Time");

		// the prize wheel: ten sectors at 36 degree steps, the pointer fixed above them
		GameObject draw = guiCamera.panel_PrizeDraw = NewObject("panel_PrizeDraw", gui, 0, 0, 0, false);
		Jqueryrotate wheel = Add<Jqueryrotate>(NewObject("Wheel", draw));
		wheel.label_Prompt = Label(draw, "label_Prompt");
		for (int i = 0; i < 10; i++)
		{
			// Sector i sits i times 36 degrees clockwise from the top, 100 units from the centre:
			// i 0 at (0, 100), i 3 at about (95.1, -30.9).
			float a = i * 36 * Mathf.PI / 180;
			GameObject sector = NewObject("collider" + (i + 1), wheel.gameObject, 100 * (float)System.Math.Sin(a), 100 * (float)System.Math.Cos(a));
			// Turning by -i*36 keeps each 60 by 10 box tangent to the circle, as sector 0 lies
			// flat at the top.
			sector.transform.localRotation = Quaternion.Euler(0, 0, -i * 36);
			Box(sector, 0, 60, 10, 1);
		}
		// The pointer at (0, 100) overlaps sector "collider1" before the wheel turns; its 2 by 2
		// box is a trigger like the sectors.
		GameObject pointer = NewObject("Pointer", draw, 0, 100);
		Box(pointer, 0, 2, 2, 1);
		// Panel_Chest holds the same Indicator, so the prize draw pointer is shared with the chest
		// panel.
		Indicator indicator = panelChest.indicator = Add<Indicator>(pointer);
		indicator.guiCamrea = guiCamera;
		// The spin button calls the wheel itself, not GUICamera.
		Btn(draw, "ButtonStartRotate", wheel);
		Btn(draw, "ButtonPrizeDrawClose", guiCamera);

		GameObject xinshou = guiCamera.panel_Xinshou = NewObject("panel_Xinshou", gui, 0, 0, 0, false);
		Btn(xinshou, "ButtonXinshouGet", guiCamera);
		Btn(xinshou, "ButtonXinshouClose", guiCamera);
		guiCamera.panel_Hongbao = NewObject("panel_Hongbao", gui, 0, 0, 0, false);
		Btn(guiCamera.panel_Hongbao, "ButtonHongbaoClose", guiCamera);
		guiCamera.panel_Info = NewObject("panel_Info", gui, 0, 0, 0, false);
		Btn(guiCamera.panel_Info, "ButtonInfoClose", guiCamera);
		guiCamera.panel_Tutorial = NewObject("panel_Tutorial", gui, 0, 0, 0, false);
		ZPanel_Prompt prompt = guiCamera.panel_Prompt = Add<ZPanel_Prompt>(NewObject("panel_Prompt", gui, 0, 0, 0, false));
		// Both prompt buttons call ZPanel_Prompt rather than GUICamera.
		Btn(prompt.gameObject, "Button_Back", prompt);
		Btn(prompt.gameObject, "Button_Pay", prompt);
	}
}
