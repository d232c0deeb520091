using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>The game started as the example starts it, in a save folder of its own, played by typed commands.</summary>
public sealed class Play : IDisposable
{
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;
	public readonly string data;

	public Play (string data = null)
	{
		this.data = data ?? NewData ();
		Application.persistentDataPath = this.data;
		UnityEngine.Random.InitState (1);
		Console.SetOut (output);
		Host.Start ();
	}

	// A save folder holding the given keys and values, saved as the game saves them.
	public static string NewData (params string[] keysAndValues)
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory ().FullName;
		for (int i = 0; i < keysAndValues.Length; i += 2) ZDatabase.instance.WriteEnc (keysAndValues [i], keysAndValues [i + 1]);
		return Application.persistentDataPath;
	}

	// What the commands printed.
	public string Do (params string[] commands)
	{
		int from = output.GetStringBuilder ().Length;
		foreach (string command in commands) Host.Do (command);
		return output.ToString ().Substring (from);
	}

	public string Screen { get { return Host.Screen (); } }

	public void StartRun ()
	{
		Do ("press ButtonStateGame", "press ButtonCloseWindowHelp");
	}

	// A piece named as Player1 names the ones it spawns, put at the player's place plus dx, dy.
	public GameObject Put (string piece, float dx = 0, float dy = 0)
	{
		Vector3 at = Dconf._Player1.transform.position;
		GameObject go = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Object/" + piece), new Vector3 (at.x + dx, at.y + dy, -10), Quaternion.identity);
		go.name = piece + "@-250@0@1@90";
		return go;
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Assert.Empty (Engine.exceptions);
	}
}
