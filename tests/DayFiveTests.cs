using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 5's pieces as a player types them, from the save that day 4 left.
public class DayFiveTests : GameTest
{
	const string Bath = "Room2D/bath_room/BackGround/5/";
	const string Tub = "Scene2D/Scene2DMode602_5/BackGround/";

	public DayFiveTests()
	{
		// Each test gets a new instance, so every fact starts over from day 4's save.
		Walkthrough.Enter(5);
	}

	// into the bath through its door, unlocked on day 4
	static void EnterBath()
	{
		Play("goto bath_door", "tap bath_door", "wait 1");
	}

	[Fact]
	public void TheDayIsPlayedFromItsPagesToDaySix()
	{
		// This replaces the state that Enter left. The checks below read the save at the end of
		// day 5, so they hold for day 6's start.
		Walkthrough.Resume(Walkthrough.SaveAtEndOf(5));
		Assert.Equal(6, Pdc.daysData);
		Assert.Equal(Define.PROGRESS_SIXTH_START, Pdc.storyProgress);
		Assert.Equal(100, Pdc.CalChoiceScore());
		foreach (int file in new[] { 4, 5, 13, 15, 17 }) Assert.True(Pdc.CheckHasFile(file));
		// Assert.Equal compares in order. The cutter must be the only item left.
		Assert.Equal(new[] { Define.ITEM_CUTTER }, Pdc.GetHasItemAll().Keys);
		foreach (int result in new[] { 7, 8, 10, 13 }) Assert.True(Pdc.GetResultReachData(result));
	}

	// the bath on day 5: the lid on and the mirror clean until the diary is taken; then the lid off, blood on the mirror and the floor
	[Fact]
	public void BathShowsItsBloodOnceTheDiaryIsTaken()
	{
		EnterBath();
		Assert.True(Shown(Bath + "Lid2") && Shown(Bath + "MirrorLid"));
		Assert.False(Shown(Bath + "Lid") || Shown(Bath + "MirrorBlood") || Shown(Bath + "Blood"));
		// The bath is left and entered again, so the second look is taken after the diary is held.
		Play("tap Room2D/bath_room/CloseButton", "wait 1");
		// This gives the diary directly and skips the tub's lid.
		Mmc.GetFile(4);
		EnterBath();
		Assert.True(Shown(Bath + "Lid") && Shown(Bath + "MirrorBlood") && Shown(Bath + "Blood"));
		Assert.False(Shown(Bath + "Lid2") || Shown(Bath + "MirrorLid"));
		Assert.Empty(Debug.Exceptions);
	}

	// the bathtub's lid opens and closes; the third press shows its ghost, once; the diary inside is file 4, the day's last find
	[Fact]
	public void BathtubShowsItsGhostOnTheThirdPressAndGivesTheDiary()
	{
		EnterBath();
		// The lid starts shut. Press 1 (CloseLid) opens it, press 2 (OpenLid) shuts it, and press
		// 3 (CloseLid) brings the ghost.
		Play("tap " + Bath + "Lid2", "wait 1", "tap " + Tub + "CloseLid", "wait 0.5");
		Assert.True(Shown(Tub + "OpenLid/Diary"));
		Play("tap " + Tub + "OpenLid", "wait 0.5");
		Assert.True(Shown(Tub + "CloseLid"));
		Assert.False(Shown(Tub + "OpenLid"));
		Play("tap " + Tub + "CloseLid", "wait 0.5");
		Assert.True(Shown(Tub + "Ghost"));
		Assert.True(Achieved(10));
		Assert.True(Shown("House/Corridor/wet_footprints"));
		// This wait lets the ghost's attack start before it is tapped away.
		Play("wait 4");
		Walkthrough.TapAway();
		Assert.True(Pdc.GetTerrorEffectData(601));
		Assert.False(Shown(Tub + "Ghost"));
		// These are three more presses, then the close-up is left and opened again, so the ghost
		// is tested past a re-entry.
		Play("tap " + Tub + "OpenLid", "wait 0.5", "tap " + Tub + "CloseLid", "wait 0.5", "tap " + Tub + "OpenLid", "wait 0.5",
			"tap Scene2D/Scene2DMode602_5/CloseButton", "wait 1", "tap " + Bath + "Lid2", "wait 1");
		// Three presses from a shut lid, starting on CloseLid, leave it open. The diary's tap
		// below needs it open.
		for (int i = 0; i < 3; i++) Play("tap " + Tub + (i % 2 == 0 ? "CloseLid" : "OpenLid"), "wait 0.5");
		Assert.False(Shown(Tub + "Ghost"));
		Assert.False(Shown("CanvasMainPopup/SceneTerrorFace"));
		Play("tap " + Tub + "OpenLid/Diary", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(4));
		Assert.True(Pdc.GetResultReachData(13));
		// The diary is the day's last find, so taking it sets wakeUp.
		Assert.True(Pdc.wakeUp);
		Assert.Equal("玄関の方から目覚ましが鳴っている…", TextOf("Scene2D/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// picking up the mirror drops the hall's picture and sends a ghost; searching it gives the number, and the mirror is not put back
	[Fact]
	public void MirrorBringsAGhostAndHidesANumber()
	{
		Play("goto item_18", "tap item_18", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 2.5");
		// The picture is no longer kinematic, so it falls under physics.
		Assert.False(GameObject.Find("House/Hall/picture_frame").GetComponent<Rigidbody>().isKinematic);
		Play("wait 1.5");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Walkthrough.TapAway();
		Assert.True(Pdc.GetTerrorEffectData(303));
		Walkthrough.Search(Define.ITEM_MIRROR);
		Assert.Contains("鏡の数字", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "goto file_15", "tap file_15", "wait 1.5",
			"tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.False(Pdc.CheckHasItem(Define.ITEM_MIRROR));
		// This reloads from the prefs the game has written and continues from the title. The
		// checks below then test saved state, not state in memory.
		Walkthrough.Resume(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"));
		Play("tap CanvasMainPopup/SceneTitle/Contents/Frame/Continue", "wait 3");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_MIRROR_NUMBER));
		Assert.NotNull(GameObject.Find("House/Hall/RoomObject_302"));
		// The mirror's pickup must stay gone after the reload.
		Assert.Null(GameObject.Find("item_18"));
		Assert.Empty(Debug.Exceptions);
	}

	// the wooden doll lies in the living's drawer; searching it scares once and gives file 17
	[Fact]
	public void WoodenDollInTheDrawerHidesFileSeventeen()
	{
		Play("goto drawer3_1", "tap drawer3_1", "wait 1");
		Assert.True(GameObject.Find("House/Living/drawer3_1").GetComponent<Animator>().GetBool("opened"));
		Play("goto item_12", "tap item_12", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Walkthrough.Search(Define.ITEM_WOODEN_DOLL);
		Assert.True(Shown("House/Living/doll_shadow"));
		// The doll's scare costs 5 power.
		Assert.Equal(Define.MAX_POWER - 5, Pdc.power);
		Assert.Contains("魂の書", TextOf("CanvasMainPopup/PopupGetFile/Frame/FileDescription"));
		Play("tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(17));
		Assert.True(Pdc.GetTerrorEffectData(302));
		Walkthrough.Search(Define.ITEM_WOODEN_DOLL);
		// Power is unchanged by a second search, so the scare comes only once.
		Assert.Equal(Define.MAX_POWER - 5, Pdc.power);
		Assert.Empty(Debug.Exceptions);
	}

	// the book on the corridor's shelf is out of reach; the bat knocks it down: file 5; then the shelf is empty
	[Fact]
	public void BatKnocksTheBookDown()
	{
		Play("goto bookshelf", "tap bookshelf", "wait 1", "tap Scene2D/Scene2DMode502_5/BackGround/Book", "wait 0.5");
		Assert.Contains("手が届かない", TextOf("Scene2D/MessageDialog/Text"));
		Play("tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode502_5/CloseButton", "wait 1",
			"goto item_15", "tap item_15", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_BASEBALL_BAT));
		// This equips through the data directly rather than the Equip helper.
		Pdc.SetEquipHasItem(Define.ITEM_BASEBALL_BAT);
		// The 4.5 seconds cover the bat's knock-down before the file's popup can be closed.
		Play("goto bookshelf", "tap bookshelf", "wait 1", "tap Scene2D/Scene2DMode502_5/BackGround/Book", "wait 4.5",
			"tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(5));
		// The close-up closes on its own once the book falls.
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode502_5"));
		Play("tap bookshelf", "wait 1");
		// With the book gone, a tap on the shelf gives this message instead of opening the
		// close-up.
		Assert.Equal("本棚には、もう何も挟まっていない。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the bath's shade is dark; lit by the hand light (found in the kitchen), a handprint shows
	[Fact]
	public void HandLightShowsTheShadesHandprint()
	{
		Play("goto item_17", "tap item_17", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_HAND_LIGHT));
		EnterBath();
		Play("tap " + Bath + "Shade", "wait 1", "tap Scene2D/Scene2DMode603_5/BackGround/Shade", "wait 0.5");
		Assert.Equal("シェードの向こうは暗くて、何も見えない…", TextOf("Scene2D/MessageDialog/Text"));
		Play("tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode603_5/CloseButton", "wait 1");
		Pdc.SetEquipHasItem(Define.ITEM_HAND_LIGHT);
		Play("tap " + Bath + "Shade", "wait 1", "tap Scene2D/Scene2DMode603_5/BackGround/Shade", "wait 0.5");
		// The lit shade turns fully transparent.
		Assert.Equal(0f, GameObject.Find("Scene2D/Scene2DMode603_5/BackGround/Shade").GetComponent<Image>().color.a);
		Assert.Contains("赤い手形", TextOf("Scene2D/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the drawing pad in the kids' room and the letter in the entrance
	[Fact]
	public void DrawingPadAndLetterAreFiled()
	{
		Play("goto file_13", "tap file_13", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto file_15", "tap file_15", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(13) && Pdc.GetResultReachData(8));
		Assert.True(Pdc.CheckHasFile(15) && Pdc.GetResultReachData(10));
		Assert.Empty(Debug.Exceptions);
	}

	// the second question answered right (the diary) gives achievement 11
	[Fact]
	public void EndOfDayGivesAchievementElevenForTheDiary()
	{
		Mmc.GetFile(4);
		// The debug button skips to the alarm. Together with the diary above, this is the state
		// the second question checks.
		Play("tap CanvasUI/Debug/Panel/Frame/WakeUpStart", "wait 3.5");
		Walkthrough.GoToBed(1, 2);
		Assert.True(Achieved(11));
		Assert.Equal(6, Pdc.daysData);
		Assert.Empty(Debug.Exceptions);
	}
}
