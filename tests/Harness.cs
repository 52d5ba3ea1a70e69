using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, one test at a time: statics and PlayerPrefs are reset first.
// A script exception logged during the test fails it.
public abstract class GameTest : IDisposable
{
	readonly List<string> exceptions = new List<string>();

	protected GameTest()
	{
		Application.logMessageReceived += Log;
		foreach (string v in new[] { "get_Show_Video_Button", "get_Show_Cm_Button", "get_Show_Hb_Button", "get_NoTest" })
			Environment.SetEnvironmentVariable(v, null);
		UnityEngine.Random.InitState(1);
	}

	void Log(string text, string stack, LogType type) { if (type == LogType.Exception) exceptions.Add(text + stack); }
	public virtual void Dispose()
	{
		Application.logMessageReceived -= Log;
		Assert.Empty(exceptions);
	}

	// Starts the program; prefs are set before the scene loads, as a saved file would give them.
	// Unless they say otherwise, the player has run the tutorial.
	protected void Start(Action prefs = null)
	{
		GameMain.GameState = 0;
		ZGameClass.shop_Player = ZGameClass.shop_Skateboard = string.Empty;
		Host.Start(null, () =>
		{
			if (prefs != null) prefs();
			if (!PlayerPrefs.HasKey("TheRecordNumber")) PlayerPrefsExtend.SetIntArray("TheRecordNumber", 1, 0, 0, 0, 0, 0, 0, 0, 0, 0);
		});
	}

	protected static PlayerControl Runner { get { return Find<PlayerControl>(); } }
	protected static PropCenter Track { get { return Find<PropCenter>(); } }

	// Keeps the runner clear: no more rows or coin lines come, and those already laid are taken away.
	protected static void ClearTrack()
	{
		Track.farCarPoint.z += 1e5f;
		Track.farGoldPoint.z += 1e5f;
		foreach (GameObject g in Engine.Objects) { Prop p = g.GetComponent<Prop>(); if (p != null && p.isUse) p.SetUse(false); }
	}

	// Starts a run from the menu on a clear track.
	protected static void StartRun()
	{
		Host.Run("click ButtonStartGame");
		Host.Wait(1);
		ClearTrack();
	}

	// Lays a prop, or a coin, in a lane ahead of the runner.
	protected static void Lay(PropType type, int lane, float ahead)
	{
		Vector3 at = new Vector3(0, 0, Runner.transform.position.z + ahead);
		if (type == PropType.Gold) Track.Create_m_Gold(at, lane, 1);
		else Track.Create_m_Prop(type, lane, at);
	}

	// A parked car in the runner's lane; the die panel shows a second later.
	protected static void Crash() { Lay(PropType.Car, Runner.toIndext, 3); Host.Wait(1.5f); }

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.Null(Host.Run(c));
	}

	protected static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	protected static GameObject Obj(string name) { return Engine.Objects.Find(g => g.name == name); }
	protected static string Label(string name) { return Obj(name).GetComponent<UILabel>().text; }
	protected static bool Shown(string name) { GameObject g = Obj(name); return g != null && g.activeInHierarchy; }
}
