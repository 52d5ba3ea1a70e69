using System;
using UnityEngine;

// The start: loads "Main", then reads one command a line and prints the screen after each.
public static class Program
{
	public static void Main(string[] args)
	{
		Application.logMessageReceived += (text, stack, type) =>
		{
			if (type == LogType.Exception) Console.Error.WriteLine(text + "\n" + stack);
			else if (text.StartsWith("Android: ")) Console.WriteLine(text);
		};
		Host.Start(args.Length > 0 ? args[0] : "playerprefs.txt");
		Console.Write(Host.Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string error = Host.Run(line);
			if (error != null) Console.WriteLine(error);
			Console.Write(Host.Screen());
		}
	}
}
