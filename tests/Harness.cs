using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, one test at a time: statics and PlayerPrefs are reset first.
public abstract class GameTest : IDisposable
{
	protected readonly List<string> Exceptions = new List<string>();

	protected GameTest()
	{
		Application.logMessageReceived += Log;
		foreach (string v in new[] { "get_Show_Video_Button", "get_Show_Cm_Button", "get_Show_Hb_Button", "show_Inter_Video_Ad", "show_Cm_Dialog", "get_NoTest", "get_NoTest_BL" })
			Environment.SetEnvironmentVariable(v, null);
		UnityEngine.Random.InitState(1);
	}

	void Log(string text, string stack, LogType type) { if (type == LogType.Exception) Exceptions.Add(text + stack); }
	public virtual void Dispose() { Application.logMessageReceived -= Log; }

	// Starts the program; prefs are set before the scene loads, as a saved file would give them.
	protected void Start(Action prefs = null)
	{
		GameMain.GameState = 0;
		ZGameClass.shop_Player = ZGameClass.shop_Skateboard = string.Empty;
		Host.Start(null, prefs);
	}

	// Keeps the runner clear: no more rows or coin lines come, and those already laid are taken away.
	internal static void ClearTrack()
	{
		PropCenter c = Find<PropCenter>();
		c.farCarPoint.z += 1e5f;
		c.farGoldPoint.z += 1e5f;
		foreach (GameObject g in Engine.Objects) { Prop p = g.GetComponent<Prop>(); if (p != null && p.isUse) p.SetUse(false); }
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands) Assert.Null(Host.Run(c));
	}

	protected static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
	protected static GameObject Obj(string name) { return Engine.Objects.Find(g => g.name == name); }
	protected static string Label(string name) { return Obj(name).GetComponent<UILabel>().text; }
	protected static bool Shown(string name) { GameObject g = Obj(name); return g != null && g.activeInHierarchy; }
}
