using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What every test starts from: a save file of its own, an empty world, no exception seen yet;
// and the host's typed lines to play with.
[Collection("Engine")]
public abstract class GameTest
{
	protected GameTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json"));
		Debug.Exceptions.Clear();
		EngineLoop.Reset();
	}

	internal static void Play(params string[] lines)
	{
		foreach (string line in lines) HostPlayer.Command(line);
	}

	protected static string TextOf(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
	protected static PlayerDataController Pdc { get { return PlayerDataController.GetInstance(); } }
}
