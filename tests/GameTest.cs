using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// What every test starts from: a save file of its own, an empty world, no exception seen yet, the
// lines the game prints kept; and the host's typed lines to play with.
[Collection("Engine")]
public abstract class GameTest
{
	protected GameTest()
	{
		// Each test saves to a prefs file of its own; a fresh GUID ("N" drops the hyphens) keeps
		// one test's save out of another's.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json"));
		Debug.Exceptions.Clear();
		Said.Clear();
		// Output is routed before the reset, so lines printed while the world is rebuilt are kept
		// too.
		Debug.Output = Said.Add;
		EngineLoop.Reset();
	}

	protected static readonly List<string> Said = new List<string>();

	internal static void Play(params string[] lines)
	{
		foreach (string line in lines) HostPlayer.Command(line);
	}

	protected static bool Shown(string path) { return GameObject.Find(path) != null; }
	protected static string TextOf(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
	protected static PlayerDataController Pdc { get { return PlayerDataController.GetInstance(); } }
	/// <summary>
	/// Only the line reporting the achievement at 100% counts.
	/// </summary>
	protected static bool Achieved(int id) { return Said.Contains("[social] achievement achievement_" + id + " 100%"); }
	// the player holds an item, equipped, as the item menu leaves it
	protected static void Equip(int itemId)
	{
		// The item is given before it is marked equipped.
		Mmc.GetItem(itemId);
		Pdc.SetEquipHasItem(itemId);
	}

	/// <summary>
	/// Looked up by name on every call, so it is always the controller of the world as it is now.
	/// </summary>
	protected static MainManageController Mmc { get { return GameObject.Find("MainManageController").GetComponent<MainManageController>(); } }
}
