using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 7's pieces as a player types them, from the save that day 6 left; and a new game through all seven days to an ending.
public class DaySevenTests : GameTest
{
	/// <summary>
	/// Each dial has Up and Down children, and its own text shows its digit, starting at "０".
	/// </summary>
	const string Lock = "Scene2D/Scene2DMode203_7/BackGround/Dials/";
	const string Boxes = "Scene2D/Scene2DMode503_7/BackGround/Boxes/";

	/// <summary>
	/// xUnit builds a fresh instance for every test, so each test starts again from the day 7
	/// entry.
	/// </summary>
	public DaySevenTests()
	{
		Walkthrough.Enter(7);
	}

	static Animator AnimatorOf(string path) { return GameObject.Find(path).GetComponent<Animator>(); }

	// the drawer's lock set to six, two, one
	static void OpenTheLock()
	{
		// From a start of 0, four Downs on dial 1 wrap round to 6 (0, 9, 8, 7, 6). Two Ups take
		// dial 2 to 2 and one Up takes dial 3 to 1. The last wait lets the unlock play out before
		// the caller's next step.
		Play("goto drawer_1", "tap drawer_1", "wait 1", "tap " + Lock + "1/Down", "tap " + Lock + "1/Down", "tap " + Lock + "1/Down", "tap " + Lock + "1/Down",
			"tap " + Lock + "2/Up", "tap " + Lock + "2/Up", "tap " + Lock + "3/Up", "wait 4.5");
	}

	// a new game typed through the seven days (the walkthrough's chain) to the ending that a full score and the doll's note
	// choose, its pages, its result, and the title with nothing left to continue
	[Fact]
	public void NewGameIsPlayedThroughTheSevenDaysToTheFirstEnding()
	{
		// The whole chain is played from a new game, so the files asserted next are the ones the
		// walkthrough collected on its own.
		Walkthrough.SaveAtEndOf(7);
		Assert.True(Pdc.CheckHasFile(Define.FILE_DIARY_6) && Pdc.CheckHasFile(Define.FILE_DOLLS_NOTE) && Pdc.CheckHasFile(Define.FILE_COUPLE_PHOTO));
		Assert.True(Achieved(20));
		// The first ending's opening page is the one a full score and the doll's note choose.
		Assert.Equal("ending_01", GameObject.Find("CanvasMainPopup/SceneEnding/Frame").GetComponent<Image>().sprite.name);
		Play("wait 3", "tap CanvasMainPopup/SceneEnding/Frame", "wait 3");
		Assert.Equal("ending_03", GameObject.Find("CanvasMainPopup/SceneEnding/Frame").GetComponent<Image>().sprite.name);
		Play("tap CanvasMainPopup/SceneEnding/Frame", "wait 5");
		Assert.StartsWith("ED.1", TextOf("CanvasMainPopup/SceneEndingResult/Frame/Title"));
		Assert.True(Achieved(1));
		Play("wait 3", "tap CanvasMainPopup/SceneEndingResult/Frame/BackTitle", "wait 1", "tap CanvasMainPopup/PopupConfirmBackTitle/Frame/Yes", "wait 3");
		// Once the ending has gone back to the title, there is no save left to continue.
		Assert.False(GameObject.Find("CanvasMainPopup/SceneTitle/Contents/Frame/Continue").GetComponent<Button>().interactable);
		Assert.Empty(Debug.Exceptions);
	}

	// a wrong number changes nothing; six, two, one unlocks the drawer (progress 63); it then opens and shuts in the room on the
	// desk key; the diary is not in it until the doll's note is held with a score of 60 or more
	[Fact]
	public void DrawerLockOpensOnItsNumberOnTheDeskKey()
	{
		// One Up on each dial gives 1, 1, 1, a wrong number, so progress stays at the day's
		// begin-end step.
		Play("goto drawer_1", "tap drawer_1", "wait 1", "tap " + Lock + "1/Up", "tap " + Lock + "2/Up", "tap " + Lock + "3/Up", "wait 1");
		Assert.Equal("１", TextOf(Lock + "1"));
		Assert.Equal(Define.PROGRESS_SEVENTH_BEGIN_END, Pdc.storyProgress);
		// The lock scene is shut first because OpenTheLock starts by walking to the drawer and
		// tapping it.
		Play("tap Scene2D/Scene2DMode203_7/CloseButton", "wait 1");
		OpenTheLock();
		Assert.Equal(Define.PROGRESS_SEVENTH_CLEAR_LIVING_PUZZLE, Pdc.storyProgress);
		// Once solved, the lock's scene is gone and a tap on the drawer works it as furniture.
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode203_7"));
		Play("tap drawer_1", "wait 1");
		Assert.True(AnimatorOf("House/Living/drawer_1").GetBool("opened"));
		Assert.Null(GameObject.Find("House/Living/drawer_1/file_6"));
		// Taking the desk key, then tapping the drawer, shuts it again.
		Play("goto item_20", "tap item_20", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "tap drawer_1", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_DESK_KEY));
		Assert.False(AnimatorOf("House/Living/drawer_1").GetBool("opened"));
		// The note is given directly. The score carried from day 6 is 120, so the 60 it needs is
		// already met.
		Mmc.GetFile(Define.FILE_DOLLS_NOTE);
		// The app is restarted on the save as it stands and continued. Only then is the diary
		// checked for in the drawer.
		Walkthrough.Resume(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"));
		Play("tap CanvasMainPopup/SceneTitle/Contents/Frame/Continue", "wait 3");
		Assert.NotNull(GameObject.Find("House/Living/drawer_1/file_6"));
		Assert.Empty(Debug.Exceptions);
	}

	// the barn's boxes are shut until the drawer's lock is open; a wrong order resets them; the right one opens the big box on the
	// doll's note; with it the wall's writing shows and the diary is put in the living's drawer, to be taken even after the drawer
	// was shut and opened again; then the hall's ghost comes
	[Fact]
	public void BarnBoxesOpenInTheirOrderOnTheDollsNote()
	{
		Play("goto RoomObject_526", "tap RoomObject_526", "wait 1");
		Assert.Equal("木箱には鍵がかかっていて、びくともしない…", TextOf("Scene2D/MessageDialog/Text"));
		// While the drawer's lock is shut, the boxes take no taps.
		Assert.False(GameObject.Find(Boxes + "1").GetComponent<Button>().enabled);
		Play("tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode503_7/CloseButton", "wait 1");
		OpenTheLock();
		Play("goto RoomObject_526", "tap RoomObject_526", "wait 1");
		// Order 1, 2, 3, 4 is wrong. The commit puts every box back to its off sprite and leaves
		// them tappable.
		foreach (int b in new[] { 1, 2, 3, 4 }) Play("tap " + Boxes + b);
		Play("tap Scene2D/Scene2DMode503_7/BackGround/Commit", "wait 1.5");
		Assert.Equal("barn_room_box_1_off", GameObject.Find(Boxes + "1").GetComponent<Image>().sprite.name);
		Assert.True(GameObject.Find(Boxes + "1").GetComponent<Button>().enabled);
		// 2, 4, 1, 3 is the order that opens the big box.
		foreach (int b in new[] { 2, 4, 1, 3 }) Play("tap " + Boxes + b);
		Play("tap Scene2D/Scene2DMode503_7/BackGround/Commit", "wait 4.5");
		Assert.Null(GameObject.Find("House/Warehouse/RoomObject_526"));
		Play("tap RoomObject_527", "wait 1");
		Assert.Equal("大きな木箱のふたが、開いている。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("goto file_22", "tap file_22", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1.5");
		Assert.Contains("ひきだし", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("wait 4");
		// Terror 506 and result 9 come from taking the barn's file with the doll's note held.
		Assert.True(Pdc.GetTerrorEffectData(506) && Pdc.GetResultReachData(9));
		// The drawer is tapped open, shut and open again, so the diary must still be there after a
		// reopening.
		Play("goto drawer_1", "tap drawer_1", "wait 1", "tap drawer_1", "wait 1", "tap drawer_1", "wait 1",
			"goto file_6", "tap file_6", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(Define.FILE_DIARY_6));
		Play("goto sensor_810", "wait 2");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Walkthrough.TapAway();
		Assert.True(Pdc.GetTerrorEffectData(810));
		Assert.Empty(Debug.Exceptions);
	}

	// the bath on day 7: its own background over day 4's room; the tub shows a ghost that fades, once
	[Fact]
	public void BathShowsAFadingGhostOnce()
	{
		Play("goto bath_door", "tap bath_door", "wait 1");
		Assert.Equal("bathroom_07", GameObject.Find("Room2D/bath_room/BackGround").GetComponent<Image>().sprite.name);
		Play("tap Room2D/bath_room/BackGround/4/Bathtub", "wait 3.5");
		Assert.True(Shown("Room2D/bath_room/BackGround/FadeGhost"));
		Assert.True(Pdc.GetTerrorEffectData(602));
		Play("wait 2");
		Assert.False(Shown("Room2D/bath_room/BackGround/FadeGhost"));
		// The tub is tapped again on a new visit: the ghost does not come a second time.
		Play("tap Room2D/bath_room/CloseButton", "wait 1", "tap bath_door", "wait 1", "tap Room2D/bath_room/BackGround/4/Bathtub", "wait 3.5");
		Assert.False(Shown("Room2D/bath_room/BackGround/FadeGhost"));
		Assert.Empty(Debug.Exceptions);
	}

	// in the hall the phone starts ringing; each ring costs power; answering stops it for good
	[Fact]
	public void PhoneRingsAwayPowerUntilAnswered()
	{
		// After 4.5 s of ringing, 10 power is gone. That is two rings at 5 each.
		Play("goto sensor_5", "wait 4.5");
		Assert.Equal(Define.MAX_POWER - 10, Pdc.power);
		Play("goto RoomObject_470", "tap RoomObject_470", "wait 1");
		Assert.True(Pdc.GetResultReachData(16));
		Assert.Equal("電話は、ぷつりと切れた…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Null(GameObject.Find("House/Hall/RoomObject_470"));
		// Once the phone is answered, six more seconds cost nothing.
		Play("wait 6");
		Assert.Equal(Define.MAX_POWER - 10, Pdc.power);
		Assert.Empty(Debug.Exceptions);
	}

	// left alone, the phone stops after eight rings
	[Fact]
	public void PhoneLeftAloneStopsAfterEightRings()
	{
		// 17 s covers every ring: 8 rings × 5 = 40 power. The later wait shows nothing more is
		// taken.
		Play("goto sensor_5", "wait 17");
		Assert.Equal(Define.MAX_POWER - 40, Pdc.power);
		Assert.Null(GameObject.Find("House/Hall/RoomObject_470"));
		// Result 16 is reached only by answering.
		Assert.False(Pdc.GetResultReachData(16));
		Play("wait 4");
		Assert.Equal(Define.MAX_POWER - 40, Pdc.power);
		Assert.Empty(Debug.Exceptions);
	}

	// with little power left the rings take it all: game over
	[Fact]
	public void PhoneRingingAtLowPowerEndsTheGame()
	{
		// 10 power is two rings' worth, so the 4.5 s of ringing takes power to exactly 0.
		Pdc.power = 10;
		Play("goto sensor_5", "wait 4.5");
		Assert.Equal(0, Pdc.power);
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneGameOver"));
		Assert.Empty(Debug.Exceptions);
	}

	// the kitchen's ghost fades away by itself; the barn's ghost opens the barn door, and it shuts when the ghost goes
	[Fact]
	public void KitchenGhostFadesAndBarnGhostOpensTheDoor()
	{
		Play("goto sensor_404", "wait 0.5");
		Assert.NotNull(GameObject.Find("House/Kitchen/ghost_1/Sprite"));
		Play("wait 1");
		Assert.True(AnimatorOf("House/Kitchen/ghost_1").GetBool("fadeout"));
		Play("wait 2.5");
		Assert.Null(GameObject.Find("House/Kitchen/ghost_1"));
		Play("goto sensor_504", "wait 1");
		Assert.True(AnimatorOf("House/Warehouse/barn_room_door").GetBool("opened"));
		Assert.NotNull(GameObject.Find("House/Warehouse/ghost_1"));
		Play("wait 4");
		Assert.Null(GameObject.Find("House/Warehouse/ghost_1"));
		Assert.False(AnimatorOf("House/Warehouse/barn_room_door").GetBool("opened"));
		Assert.True(Pdc.GetTerrorEffectData(404) && Pdc.GetTerrorEffectData(504));
		Assert.Empty(Debug.Exceptions);
	}

	// the corridor shakes for the newspaper's reader and a face rises from below
	[Fact]
	public void CorridorShakesAndAFaceRises()
	{
		Play("goto sensor_809", "wait 0.5");
		// The shake is the FirstPersonCharacter's Animator being enabled. It is disabled again
		// when the shake ends.
		Assert.True(GameObject.Find("Player/FirstPersonCharacter").GetComponent<Animator>().enabled);
		Play("wait 2");
		// "dire" 2 is the face rising from below. The menu test reads 1 for a face from above.
		Assert.Equal(2, AnimatorOf("CanvasMainPopup/SceneTerrorFaceSlide/TerrorFace").GetInteger("dire"));
		Play("wait 3");
		Assert.False(GameObject.Find("Player/FirstPersonCharacter").GetComponent<Animator>().enabled);
		Assert.Equal(Define.MAX_POWER - 3, Pdc.power);
		Assert.True(Pdc.GetTerrorEffectData(809));
		Assert.Empty(Debug.Exceptions);
	}

	// on day 7 closing the item menu brings, one time in twenty (here the roll that the seed gives), a face from above
	[Fact]
	public void ClosingAMenuMayBringAFaceFromAbove()
	{
		Play("tap CanvasUI/MenuItem", "wait 1");
		// The seed is set after the menu opens and before it closes, so the close's roll is the
		// first one drawn from it.
		UnityEngine.Random.InitState(Seed());
		Play("tap CanvasMainPopup/PopupMenuItem/Frame/CloseButton", "wait 2.5");
		Assert.Equal(1, AnimatorOf("CanvasMainPopup/SceneTerrorFaceSlide/TerrorFace").GetInteger("dire"));
		Play("wait 2");
		Assert.Equal(Define.MAX_POWER - 5, Pdc.power);
		Assert.Empty(Debug.Exceptions);
	}

	// a seed whose first roll of 1-99 is past 95
	static int Seed()
	{
		// Next(1, 100) gives 1 to 99, so the search stops at the first seed whose first roll is 96
		// to 99.
		int seed = 0;
		while (new System.Random(seed).Next(1, 100) <= 95) seed++;
		return seed;
	}

	// the family photo read on day 7 is torn and bloody: achievement 19
	[Fact]
	public void FamilyPhotoIsTornOnTheLastDay()
	{
		Play("tap CanvasUI/MenuArchive", "wait 1", "tap CanvasMainPopup/PopupMenuArchive/Frame/ScrollView/Contents/ArchiveBtn_7", "wait 1");
		Assert.Equal("family_photo_break", GameObject.Find("CanvasMainPopup/PopupDetailArchive/Frame/Photo").GetComponent<Image>().sprite.name);
		Assert.Contains("血まみれ", TextOf("CanvasMainPopup/PopupDetailArchive/Frame/ScrollView/Contents/ArchiveText"));
		Assert.True(Achieved(19));
		Assert.Empty(Debug.Exceptions);
	}

	// the photo in the entrance's console drawer cannot be taken while the drawer is locked; the desk key opens it and is kept;
	// the photo is the day's last find: the alarm rings
	[Fact]
	public void ConsoleDrawerOpensOnTheDeskKeyOnTheCouplesPhoto()
	{
		Play("goto file_23", "tap file_23", "wait 1.5");
		// While the drawer is locked, tapping the photo brings no get-file popup.
		Assert.Null(GameObject.Find("CanvasMainPopup/PopupGetFile"));
		Play("tap console_table1_drawer", "wait 0.5");
		Assert.Equal("鍵がかかっていて開かないみたい", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("tap CanvasMainPopup/MessageDialog");
		// The key is given and equipped directly rather than found.
		Mmc.GetItem(Define.ITEM_DESK_KEY);
		Pdc.SetEquipHasItem(Define.ITEM_DESK_KEY);
		// The first tap with the key brings a message. The second tap opens the drawer.
		Play("tap console_table1_drawer", "wait 0.5", "tap CanvasMainPopup/MessageDialog", "tap console_table1_drawer", "wait 1");
		// Door 81 is marked unlocked, and the desk key is not used up.
		Assert.True(Pdc.GetUnlockDoorData(81) && Pdc.CheckHasItem(Define.ITEM_DESK_KEY));
		Assert.True(AnimatorOf("House/Entrance/console_table1_drawer").GetBool("opened"));
		Play("tap file_23", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(Define.FILE_COUPLE_PHOTO) && Pdc.wakeUp);
		Assert.Equal("玄関の方から目覚ましが鳴っている…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the day's end with the power spent and without the doll's note: no achievement 20, and a good score alone gives the second
	// ending, then its result
	[Fact]
	public void LastDayEndsInTheEndingThatTheScoreAndFilesChoose()
	{
		// Power is set to 90 and the day ends through the debug wake-up button without the doll's
		// note.
		Pdc.power = 90;
		Play("tap CanvasUI/Debug/Panel/Frame/WakeUpStart", "wait 3.5");
		Walkthrough.GoToBed(2, 1);
		Assert.False(Achieved(20));
		Assert.Equal("ending_02", GameObject.Find("CanvasMainPopup/SceneEnding/Frame").GetComponent<Image>().sprite.name);
		Play("wait 3", "tap CanvasMainPopup/SceneEnding/Frame", "wait 8");
		Assert.StartsWith("ED.2", TextOf("CanvasMainPopup/SceneEndingResult/Frame/Title"));
		Assert.Empty(Debug.Exceptions);
	}
}
