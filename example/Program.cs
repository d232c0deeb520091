// Starts the game: `--data DIR` sets the folder the game saves in (Application.persistentDataPath).
using System;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		int data = Array.IndexOf (args, "--data");
		if (data >= 0) Application.persistentDataPath = args [data + 1];
		Host.Start ();
		Console.Write (Host.Screen ());
		for (string line = Console.ReadLine (); line != null; line = Console.ReadLine ()) {
			if (Console.IsInputRedirected) Console.WriteLine ("> " + line);
			if (!Host.Do (line)) break;
		}
	}
}
