using UnityEngine;
using System;
using System.IO;
using System.Text;

/// <summary>
/// The player's saved data: each key's value, encoded, in a file of its own in
/// Application.persistentDataPath.
/// </summary>
public class ZDatabase
{
	public static ZDatabase instance = new ZDatabase ();

	private string FilePath (string key)
	{
		return Path.Combine (Application.persistentDataPath, key + ".dat");
	}

	public void WriteEnc (string key, string value)
	{
		Directory.CreateDirectory (Application.persistentDataPath);
		File.WriteAllText (FilePath (key), Convert.ToBase64String (Encoding.UTF8.GetBytes (value)));
	}

	// The value saved under key, or null when there is none.
	public string ReadEnc (string key)
	{
		return File.Exists (FilePath (key)) ? Encoding.UTF8.GetString (Convert.FromBase64String (File.ReadAllText (FilePath (key)))) : null;
	}
}
