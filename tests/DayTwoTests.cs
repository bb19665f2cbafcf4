using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 2's pieces as a player types them, from the save that day 1's walkthrough left.
public class DayTwoTests : GameTest
{
	const string ToyBox = "Scene2D/Scene2DMode103_2/BackGround/Buttons/";

	public DayTwoTests()
	{
		// Every test here starts from this; closing the search tutorial first lets the later taps
		// reach the house.
		Walkthrough.Enter(2);
		Play("tap CanvasMainPopup/PopupTutorialSearch/Frame/CloseButton", "wait 1");
	}

	/// <summary>
	/// Taps the box's buttons in the given order, then waits 2 s so the box's answer (a reset or
	/// the opening) has played before anything is checked.
	/// </summary>
	static void Press(params int[] buttons)
	{
		foreach (int b in buttons) Play("tap " + ToyBox + b);
		Play("wait 2");
	}

	[Fact]
	public void TheDayIsPlayedFromItsPagesToDayThree()
	{
		// Resuming the save left at the end of day 2 puts the counter on day 3.
		Walkthrough.Resume(Walkthrough.SaveAtEndOf(2));
		Assert.Equal(3, Pdc.daysData);
		Assert.Equal(Define.PROGRESS_THIRD_START, Pdc.storyProgress);
		// The score sums firstScore and secondScore over the answered days, as ServicesTests shows
		// with 10 + 5 = 15.
		Assert.Equal(40, Pdc.CalChoiceScore());
		foreach (int file in new[] { 1, 12, 19 }) Assert.True(Pdc.CheckHasFile(file));
		Assert.True(Pdc.CheckHasItem(Define.ITEM_BAR));
		Assert.True(Pdc.GetResultReachData(15));
	}

	// a wrong order resets the buttons; the third miss brings a face out of the box, once; the right order gives the bar
	[Fact]
	public void ToyBoxOpensInItsOrderAndScaresOnTheThirdMiss()
	{
		Play("goto toy_box", "tap toy_box", "wait 1");
		Press(1, 2, 3, 4);
		// After a wrong order, button 1 is enabled again and back on its first sprite; that is the
		// reset.
		Assert.True(GameObject.Find(ToyBox + "1").GetComponent<Button>().enabled);
		Assert.Equal("toy_box_button1_1", GameObject.Find(ToyBox + "1").GetComponent<Image>().sprite.name);
		// This press and the next are the second and third misses; only the third brings the face.
		Press(1, 2, 3, 4);
		Press(4, 3, 2, 1);
		// The face needs these 4 s to come out of the box.
		Play("wait 4");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Walkthrough.TapAway();
		// Effect 110 and achievement 7 record that the scare has been played.
		Assert.True(Pdc.GetTerrorEffectData(110));
		Assert.True(Achieved(7));
		// The right order; it gives the bar and moves the story to its step.
		Press(3, 1, 4, 2);
		Play("wait 3");
		Assert.Contains("バール", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Assert.Equal(Define.PROGRESS_SECOND_GET_BAR, Pdc.storyProgress);
		Assert.Empty(Debug.Exceptions);
	}

	// the window's ghost shows once, then its lines; once the bar is held, the window only has its message
	[Fact]
	public void WindowShowsItsGhostOnce()
	{
		Play("goto kids_room_window", "tap kids_room_window", "wait 5");
		Assert.Equal("窓の外に、白い顔が…！", TextOf("CanvasMainPopup/MessageDialog/Text"));
		// The ghost's message shows on CanvasMainPopup and the following line on Scene2D.
		Play("wait 3.5");
		Assert.Equal("…気のせいだろうか。", TextOf("Scene2D/MessageDialog/Text"));
		// The second look at the window, after both dialogs are closed, must come without the
		// ghost.
		Play("tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode1_2/CloseButton", "wait 1", "tap kids_room_window", "wait 5");
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode1_2/BackGround/Ghost"));
		Play("tap Scene2D/Scene2DMode1_2/CloseButton", "wait 1");
		// With the bar equipped, the window answers with its last message only.
		Equip(Define.ITEM_BAR);
		Play("tap kids_room_window", "wait 1");
		Assert.Equal("窓の外は真っ暗だ。もう何もいない。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the nailed box opens only to the bar, and gives the cassette
	[Fact]
	public void NailedBoxGivesTheCassetteToTheBar()
	{
		Play("goto nailed_box", "tap nailed_box", "wait 1");
		Assert.Contains("素手では開けられない", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_BAR);
		// These 4.5 s cover the box being opened; the get-item popup is then closed before
		// anything is checked.
		Play("tap nailed_box", "wait 4.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_CASSETTE));
		Assert.Equal(Define.PROGRESS_SECOND_GET_CASSETTE, Pdc.storyProgress);
		Play("tap nailed_box", "wait 1");
		Assert.Equal("木箱の中はもう空だ。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the cassette plays, the wall's writing shows, file 12 is the day's last find: the alarm rings
	[Fact]
	public void CassetteGivesFileTwelveAndTheAlarmRings()
	{
		// Day 2 is entered without the cassette, so it is given and equipped here.
		Equip(Define.ITEM_CASSETTE);
		Play("goto cassette_player", "tap cassette_player", "wait 7.5");
		Assert.True(GameObject.Find("House/Living/figure_shadow").activeSelf);
		Play("tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 2");
		Assert.True(Pdc.CheckHasFile(12));
		// Playing the cassette uses it up.
		Assert.False(Pdc.CheckHasItem(Define.ITEM_CASSETTE));
		Assert.Equal(Define.PROGRESS_SECOND_USE_CASSETTE, Pdc.storyProgress);
		Assert.True(Pdc.wakeUp);
		Assert.Equal("玄関の方から目覚ましが鳴っている…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the living room's sensor waits for the cassette; then the camera turns to the deck and back. The corridor's bug costs power
	[Fact]
	public void SensorsScareOnceTheCassetteIsFound()
	{
		Play("goto sensor_501", "wait 1");
		// Before the cassette is held, sensor 501 does nothing.
		Assert.False(Pdc.GetTerrorEffectData(501));
		Play("goto cassette_player");
		// The cassette is only held here, not equipped, and that is enough to arm the sensor.
		Mmc.GetItem(Define.ITEM_CASSETTE);
		Play("goto sensor_501", "wait 2");
		Transform camera = GameObject.Find("Player/FirstPersonCharacter").transform;
		// At 2 s the camera is turned toward the deck; 6 s later it is back at identity.
		Assert.NotEqual(Quaternion.identity, camera.localRotation);
		Play("wait 6");
		Assert.Equal(Quaternion.identity, camera.localRotation);
		Assert.True(Pdc.GetTerrorEffectData(501));
		Play("goto sensor_502", "wait 1");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorBug"));
		Play("wait 4");
		// Power was full on entering the day, so the bug costs exactly 5.
		Assert.Equal(Define.MAX_POWER - 5, Pdc.power);
		Assert.Empty(Debug.Exceptions);
	}

	// the first ghost: it comes at the player, its face attacks after the ghost tutorial, and is tapped away
	[Fact]
	public void FirstGhostsFaceIsTappedAway()
	{
		Play("goto sensor_802", "wait 2");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/PopupTutorialGhost"));
		Play("tap CanvasMainPopup/PopupTutorialGhost/Frame/CloseButton", "wait 0.5");
		Walkthrough.TapAway();
		// A tap removes the face and lifts the pause the scare had set.
		Assert.Null(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Assert.True(Pdc.GetTerrorEffectData(802));
		Assert.False(Pdc.pauseSts);
		Assert.Empty(Debug.Exceptions);
	}

	// a face left alone drains power until it goes
	[Fact]
	public void GhostFaceLeftAloneDrainsPower()
	{
		// Left alone for 10 s, the face goes by itself after draining 15.
		Play("goto sensor_802", "wait 2", "tap CanvasMainPopup/PopupTutorialGhost/Frame/CloseButton", "wait 10");
		Assert.Null(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Assert.Equal(Define.MAX_POWER - 15, Pdc.power);
		Assert.Empty(Debug.Exceptions);
	}

	// the wall's graffiti gives file 19 once
	[Fact]
	public void GraffitiGivesFileNineteen()
	{
		Play("goto wall_graffiti", "tap wall_graffiti", "wait 4.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(19));
		Assert.True(Pdc.GetResultReachData(15));
		Play("tap wall_graffiti", "wait 1");
		Assert.Equal("壁の落書きは、もう読めないほどかすれている。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the diary in the writing desk's drawer: once it is taken, the drawer slams shut by itself
	[Fact]
	public void DeskDrawerSlamsShutAfterItsDiaryIsTaken()
	{
		// The object's name has a space in it and is used as it stands.
		Play("goto writing desk_drawer", "tap writing desk_drawer", "wait 1");
		Animator drawer = GameObject.Find("House/KidsRoom/writing desk_drawer").GetComponent<Animator>();
		Assert.True(drawer.GetBool("opened"));
		Play("goto file_1", "tap file_1", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(1));
		// The shadow stays only until the drawer has slammed shut, 3 s after the diary is taken.
		Assert.NotNull(GameObject.Find("House/KidsRoom/desk_shadow"));
		Play("wait 3");
		Assert.False(drawer.GetBool("opened"));
		Assert.Null(GameObject.Find("House/KidsRoom/desk_shadow"));
		Assert.Empty(Debug.Exceptions);
	}
}
