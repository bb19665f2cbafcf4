/*
 * Tests PlayerDataController and SaveLoadController: values are set, saved with SaveAll, and read
 * back after a simulated restart; a new game keeps only some data; magatama counts are checked.
 * Restart calls EngineLoop.Reset and builds a fresh PlayerDataController, which the caller must
 * use in place of the old one. The first test depends on the order set, SaveAll, Restart, then
 * read.
 */
using System;
using UnityEngine;
using Xunit;

// Saving and loading, and the magatama counts.
public class ServicesTests : GameTest
{
	public ServicesTests()
	{
		// xUnit builds a new instance of this class for each test, so every test sets
		// GAME_SERVER_URL to what GameServer.Start returns before any controller exists.
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Start());
	}

	static T Make<T>() where T : Component
	{
		// Unity runs the component's Awake as soon as AddComponent attaches it.
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	// the app is closed and started again: PlayerDataController.Awake loads what was saved
	static PlayerDataController Restart()
	{
		// Reset comes before the new component is made, so the fresh controller starts after the
		// reset rather than beside it.
		EngineLoop.Reset();
		return Make<PlayerDataController>();
	}

	[Fact]
	public void SavedGameLoadsAgainAndNewGameKeepsOnlyNoDeleteData()
	{
		PlayerDataController pdc = Make<PlayerDataController>();
		pdc.daysData = 3;
		pdc.storyProgress = 23;
		pdc.userId = 12;
		pdc.SetHasItem(new ClassHasItem { itemId = 5, equip = true });
		pdc.SetHasFile(new ClassHasFile { fileId = 7, opened = true });
		pdc.SetChoiceData(2, new ClassChoiceMsg { firstChoice = 1, firstScore = 10, secondChoice = 2, secondScore = 5 });
		pdc.SetMagCount(Define.MAG_TYPE_FREE, 4);
		pdc.SetMagCount(Define.MAG_TYPE_PAY, 30);
		pdc.SetConfigData(Define.CONFIG_KEY_BGM, false);
		pdc.SetTutorialData(Define.TYPE_TUTORIAL_CTL);
		// SaveAll runs once, after every value is set, so the one save holds them all.
		SaveLoadController.GetInstance().SaveAll();

		pdc = Restart();
		Assert.True(SaveLoadController.GetInstance().CheckAutoData());
		Assert.Equal(3, pdc.daysData);
		Assert.Equal(23, pdc.storyProgress);
		Assert.Equal(5, pdc.GetEquipHasItem().itemId);
		Assert.True(pdc.GetHasFile(7).opened);
		Assert.Equal(2, pdc.GetChoiceData(2).secondChoice);
		// The expected 15 is the one recorded choice's firstScore 10 plus secondScore 5.
		Assert.Equal(15, pdc.CalChoiceScore());
		// The total of 34 is 4 free plus 30 paid.
		Assert.Equal(34, pdc.GetMagCount());

		// a new game: the state is initialised and saved over the run
		pdc.InitPlayerData();
		SaveLoadController.GetInstance().SaveAll();
		pdc = Restart();
		Assert.Equal(1, pdc.daysData);
		Assert.False(pdc.CheckHasItem(5));
		Assert.False(pdc.CheckHasFile(7));
		Assert.Null(pdc.GetChoiceData(2));
		// After InitPlayerData, the 4 free magatama are gone and the 30 paid ones remain. userId,
		// the BGM setting and the tutorial flag also outlive the new game.
		Assert.Equal(30, pdc.GetMagCount());
		Assert.Equal(12, pdc.userId);
		Assert.False(pdc.GetConfigData(Define.CONFIG_KEY_BGM));
		Assert.True(pdc.GetTutorialData(Define.TYPE_TUTORIAL_CTL));
		Assert.False(pdc.GetConfigData(Define.CONFIG_KEY_CONTROL));
	}

	[Fact]
	public void MagatamaStopAt999AndFreeOnesAreSpentFirst()
	{
		Make<WebManageController>();
		PlayerDataController pdc = Make<PlayerDataController>();
		pdc.SetMagCount(Define.MAG_TYPE_PAY, 997);
		// Paid 997 plus free 2 reaches the 999 cap. The later +1 free and +5 paid are dropped, as
		// the next asserts show.
		pdc.PlusMagCount(Define.MAG_TYPE_FREE, 2);
		pdc.PlusMagCount(Define.MAG_TYPE_FREE, 1);
		pdc.PlusMagCount(Define.MAG_TYPE_PAY, 5);
		Assert.Equal(2, pdc.GetMagCount(Define.MAG_TYPE_FREE));
		Assert.Equal(997, pdc.GetMagCount(Define.MAG_TYPE_PAY));

		// Free goes from 2 to 0 and paid from 997 to 996, so the continue costs 3 and the free
		// ones are spent first.
		pdc.SubMagCount(Define.MAG_COUNT_CONTINUE);
		Assert.Equal(0, pdc.GetMagCount(Define.MAG_TYPE_FREE));
		Assert.Equal(996, pdc.GetMagCount(Define.MAG_TYPE_PAY));
	}
}
