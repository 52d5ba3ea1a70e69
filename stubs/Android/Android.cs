// Stand-in for the Android side: the Java bridge classes and the game's activity behind
// "currentActivity". A call is logged as "Android: method(args)"; where the SDK answers, the answer
// reaches the object "Service" on the next frame, as UnitySendMessage does. Billing always answers
// unpaid and the gift-code service always refuses.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public virtual void Call(string methodName, params object[] args) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) { return (T)(object)UnityPlayerActivity.current; }
	}

	public class UnityPlayerActivity : AndroidJavaObject
	{
		public static readonly UnityPlayerActivity current = new UnityPlayerActivity();

		// method called -> callback and answer; the ad and comment rows may be set by an environment
		// variable named like the method
		static readonly Dictionary<string, string[]> answers = new Dictionary<string, string[]>
		{
			{ "SDKPay", new[] { "GetPayCallback", "false" } },
			{ "show_Ex_Dialog", new[] { "GetExCallback", "false" } },
			{ "show_Inter_Video_Ad", new[] { "GetVideoCallback", "true" } },
			{ "show_Cm_Dialog", new[] { "GetCmCallback", "true" } },
			{ "get_Show_Video_Button", new[] { "GetValueOfVideoCallback", "1" } },
			{ "get_Show_Cm_Button", new[] { "GetValueOfCommentCallback", "1" } },
			{ "get_Show_Hb_Button", new[] { "GetValueOfHongbaoCallback", "1" } },
			{ "get_NoTest", new[] { "GetScaleCallback", "1" } },
			{ "get_NoTest_BL", new[] { "GetPercentCallback", "100" } },
		};

		public override void Call(string methodName, params object[] args)
		{
			Debug.Log("Android: " + methodName + "(" + string.Join(", ", args) + ")");
			string[] a;
			if (!answers.TryGetValue(methodName, out a)) return;
			string value = a[1];
			if (methodName != "SDKPay" && methodName != "show_Ex_Dialog")
				value = Environment.GetEnvironmentVariable(methodName) ?? value;
			UnitySendMessage("Service", a[0], value);
		}

		// The back key: the activity asks the game to exit.
		public void Back() { UnitySendMessage("Service", "GameExit", ""); }

		static void UnitySendMessage(string objectName, string methodName, string message)
		{
			Engine.Later(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go != null) go.SendMessage(methodName, message);
			});
		}
	}
}
