/*
 * Plays the game from its start as a player would, through typed lines such as "tap" a scene path
 * or "wait" seconds, and checks the screen through GameObject.Find. Launch, NewGame, TutorialRoom
 * and IntoTheHouse are chained steps that Walkthrough also calls. Calling Launch a second time in
 * one test acts as an app restart on whatever was last saved. The tests cover what the title
 * offers, restarting a day, settings that persist, link and share output captured through
 * Debug.Output, and skipping the tutorial.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The start as a player runs it: the host's typed lines on the scene Main.
public class StartTests : GameTest
{
	/// <summary>
	/// Prefix of the title's button paths; callers append a button name to it.
	/// </summary>
	const string Title = "CanvasMainPopup/SceneTitle/Contents/Frame/";

	// the app is started (again): the scene Main, then the caution screen and the title
	internal static void Launch()
	{
		EngineLoop.Reset();
		HostPlayer.Start();
		// The caution screen is up right after start and gone after 4 seconds, so Launch always
		// leaves callers at the title.
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneCaution"));
		Play("wait 4");
		Assert.Null(GameObject.Find("CanvasMainPopup/SceneCaution"));
	}

	static bool Offered(string button)
	{
		// Offered reads interactable, not presence: Continue exists on a fresh start but is
		// disabled. A missing path throws here.
		return GameObject.Find(Title + button).GetComponent<Button>().interactable;
	}

	// new game, its confirm, the real-world pages (and Skip), the day-1 title pages
	internal static void NewGame()
	{
		// The new-game confirm must be answered Yes before the real-world pages appear.
		Play("tap " + Title + "NewGame", "wait 1", "tap CanvasMainPopup/PopupConfirmNewGame/Frame/Yes", "wait 3");
		Assert.Contains("マネキン", GameObject.Find("CanvasMainPopup/SceneRealPart/Frame/TextRealPart/Text").GetComponent<Text>().text);
		Play("tap CanvasMainPopup/SceneRealPart/Frame", "wait 2", "tap CanvasMainPopup/SceneRealPart/SkipButton", "wait 5");
		// The sprite name shows which day the title pages announce.
		Assert.Equal("day_1", GameObject.Find("CanvasMainPopup/SceneDaysBegin/Frame/Days").GetComponent<Image>().sprite.name);
		// Three taps page through the day-1 pages. After the last one the scene is gone and the
		// tutorial room is loaded.
		Play("tap CanvasMainPopup/SceneDaysBegin/Frame", "wait 4", "tap CanvasMainPopup/SceneDaysBegin/Frame", "wait 3", "tap CanvasMainPopup/SceneDaysBegin/Frame", "wait 3");
		Assert.Null(GameObject.Find("CanvasMainPopup/SceneDaysBegin"));
		Assert.NotNull(GameObject.Find("Room2D/tutorial_entrance"));
	}

	const string Tutorial = "CanvasMainPopup/PopupTutorialMoveAndCamera/";

	// the controls tutorial of the tutorial room, page by page; page 7 is the phone in the room
	internal static void TutorialRoom()
	{
		// Page 4 needs a control choice committed. Page 7 has no Next; tapping the phone in the
		// room moves on to page 8.
		Play("tap " + Tutorial + "Page1/Next", "wait 1", "tap " + Tutorial + "Page2/Next", "wait 1", "tap " + Tutorial + "Page3/Next", "wait 1",
			"tap " + Tutorial + "Page4/CtlGroup/Choice1", "wait 1", "tap " + Tutorial + "Page4/Commit", "wait 2",
			"tap " + Tutorial + "Page5/Next", "wait 1", "tap " + Tutorial + "Page6/Next", "wait 1",
			"tap Room2D/tutorial_entrance/black_tel", "wait 1", "tap " + Tutorial + "Page8/Next", "wait 1");
	}

	// a new game, the tutorial room skipped: the player stands in the house on day 1
	internal static void IntoTheHouse()
	{
		Launch();
		NewGame();
		// Skip is tapped after page 1, then confirmed with Yes.
		Play("tap " + Tutorial + "Page1/Next", "wait 1", "tap " + Tutorial + "SkipButton", "wait 1", "tap CanvasMainPopup/PopupConfirmSkipTutorial/Frame/Yes", "wait 2");
	}

	static void AssertInTheHouse()
	{
		Assert.Null(GameObject.Find("Room2D/tutorial_entrance"));
		Assert.Null(GameObject.Find("CanvasMainPopup/PopupTutorialMoveAndCamera"));
		// The house is entered at full power (slider 1) with no magatama, and nothing was thrown
		// on the way.
		Assert.Equal(1f, GameObject.Find("CanvasUI/Power").GetComponent<Slider>().value);
		Assert.Equal("0", GameObject.Find("CanvasUI/MenuMagatama/MagCount").GetComponent<Text>().text);
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void FreshStartShowsTheTitleWithoutContinue()
	{
		Launch();
		Assert.NotNull(GameObject.Find(Title + "NewGame"));
		Assert.False(Offered("Continue"));
		// the title's music asked for again while it plays, then faded out: it stays silent
		SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("bgm_1");
		SingletonMonoBehaviour<AudioManager>.Instance.FadeOutBGM();
		Play("wait 5");
		// Only the first AudioSource is checked. After a 5-second fade it must not be playing.
		Assert.False(SingletonMonoBehaviour<AudioManager>.Instance.GetComponents<AudioSource>()[0].isPlaying);
	}

	[Fact]
	public void NewGameLeadsIntoDayOneAndContinueBringsItBack()
	{
		Launch();
		NewGame();
		TutorialRoom();
		AssertInTheHouse();
		PlayerDataController pdc = PlayerDataController.GetInstance();
		Assert.Equal(1, pdc.daysData);
		// The tutorial's end leaves the story at PROGRESS_FIRST_BEGIN_END.
		Assert.Equal(Define.PROGRESS_FIRST_BEGIN_END, pdc.storyProgress);
		Assert.True(pdc.GetTutorialData(Define.TYPE_TUTORIAL_CTL));

		// The save is kept across this Launch, so Continue is now interactable.
		Launch();
		Assert.True(Offered("Continue"));
		Play("tap " + Title + "Continue", "wait 3");
		Assert.Null(GameObject.Find("CanvasMainPopup/SceneTitle"));
		Assert.Equal(1, PlayerDataController.GetInstance().daysData);
		Assert.Equal(2, PlayerDataController.GetInstance().sceneSt);
		AssertInTheHouse();
	}

	// a day left midway is started again from its beginning: the day's real part, full power
	[Fact]
	public void DayIsRestartedFromTheTitle()
	{
		IntoTheHouse();
		PlayerDataController pdc = PlayerDataController.GetInstance();
		// A mid-day state is saved: day 2, progress 13, power 40.
		pdc.daysData = 2;
		pdc.storyProgress = 13;
		pdc.power = 40f;
		SaveLoadController.GetInstance().SaveAll();

		Launch();
		Assert.True(Offered("DaysStart"));
		Play("tap " + Title + "DaysStart", "wait 1");
		// The confirm's description names the day it would restart.
		Assert.Contains("２日目", GameObject.Find("CanvasMainPopup/PopupConfirmDaysStart/Frame/Description").GetComponent<Text>().text);
		Play("tap CanvasMainPopup/PopupConfirmDaysStart/Frame/Yes", "wait 3");
		pdc = PlayerDataController.GetInstance();
		Assert.Equal(2, pdc.daysData);
		// Progress rewinds from 13 to 11, the day's starting value, and power returns to
		// MAX_POWER.
		Assert.Equal(11, pdc.storyProgress);
		Assert.Equal(Define.MAX_POWER, pdc.power);
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneRealPart"));
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void SettingsTurnMusicAndSoundOffAndBrowseTheTutorials()
	{
		Launch();
		// On a fresh start one tap each turns BGM and SE off. The tutorial button stays disabled
		// at the title.
		Play("tap " + Title + "Config", "wait 1", "tap CanvasMainPopup/PopupMenuConfig/Frame/Bgm", "tap CanvasMainPopup/PopupMenuConfig/Frame/Se", "wait 1");
		Assert.False(PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_BGM));
		Assert.False(PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_SE));
		Assert.False(GameObject.Find("CanvasMainPopup/PopupMenuConfig/Frame/Tutorial").GetComponent<Button>().interactable);
		Play("tap CanvasMainPopup/PopupMenuConfig/Frame/CloseButton", "wait 1");

		IntoTheHouse();
		Play("tap CanvasUI/MenuConfig", "wait 1", "tap CanvasMainPopup/PopupMenuConfig/Frame/Tutorial", "wait 1", "tap CanvasMainPopup/PopupTutorialAll/Frame/Right", "wait 1");
		// One tap on Right moves the pager to page 2 of 9.
		Assert.Equal("(２/ ９)", GameObject.Find("CanvasMainPopup/PopupTutorialAll/Frame/Pager").GetComponent<Text>().text);
		Play("tap CanvasMainPopup/PopupTutorialAll/Frame/CloseButton", "wait 1", "tap CanvasMainPopup/PopupMenuConfig/Frame/BackTitle", "wait 1",
			"tap CanvasMainPopup/PopupConfirmBackTitle/Frame/Yes", "wait 3");
		// Going back to the title mid-game makes Continue available.
		Assert.True(Offered("Continue"));
		Assert.Empty(Debug.Exceptions);
	}

	// a setting changed at the title or in the house lasts once the app is left; leaving at the title starts no game
	[Fact]
	public void SettingsLastWhenTheAppIsLeft()
	{
		const string Config = "CanvasMainPopup/PopupMenuConfig/Frame/";
		Launch();
		// "quit" leaves the app, so the next Launch sees only what was stored.
		Play("tap " + Title + "Config", "wait 1", "tap " + Config + "Bgm", "tap " + Config + "CloseButton", "wait 1", "quit");
		Launch();
		// A settings change followed by quitting at the title starts no game, so Continue stays
		// disabled.
		Assert.False(Offered("Continue"));
		IntoTheHouse();
		Play("tap CanvasUI/MenuConfig", "wait 1", "tap " + Config + "Se", "tap " + Config + "CloseButton", "wait 1", "quit");
		Launch();
		Assert.False(Pdc.GetConfigData(Define.CONFIG_KEY_BGM) || Pdc.GetConfigData(Define.CONFIG_KEY_SE));
		// With both settings off, every AudioSource starts at volume 0.
		Assert.All(SingletonMonoBehaviour<AudioManager>.Instance.GetComponents<AudioSource>(), s => Assert.Equal(0f, s.volume));
	}

	[Fact]
	public void TitleLinksOpenTheirPagesAndShares()
	{
		Launch();
		System.Collections.Generic.List<string> lines = new System.Collections.Generic.List<string>();
		// Output is redirected into lines and restored in finally, even if a tap throws.
		Action<string> output = Debug.Output;
		Debug.Output = lines.Add;
		try {
			foreach (string b in new[] { "Link", "Review", "Support", "Achievement", "Twitter", "Line" })
				Play("tap CanvasMainPopup/SceneTitle/Contents/" + b, "wait 1");
		} finally {
			Debug.Output = output;
		}
		// Three of the six buttons produce an "[open url]" line.
		Assert.Equal(3, lines.FindAll(l => l.StartsWith("[open url]")).Count);
		Assert.Contains(lines, l => l.StartsWith("[social] show achievements"));
		Assert.Contains(lines, l => l.StartsWith("[share] Twitter"));
		Assert.Contains(lines, l => l.StartsWith("[share] LINE"));
	}

	[Fact]
	public void TutorialRoomCanBeSkippedAfterAConfirm()
	{
		Launch();
		NewGame();
		Play("tap " + Tutorial + "Page1/Next", "wait 1", "tap " + Tutorial + "SkipButton", "wait 1",
			"tap CanvasMainPopup/PopupConfirmSkipTutorial/Frame/No", "wait 1");
		Assert.NotNull(GameObject.Find(Tutorial + "Page2"));
		Play("tap " + Tutorial + "SkipButton", "wait 1", "tap CanvasMainPopup/PopupConfirmSkipTutorial/Frame/Yes", "wait 2");
		AssertInTheHouse();
	}
}
