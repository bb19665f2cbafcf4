using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 6's pieces as a player types them, from the save that day 5 left.
public class DaySixTests : GameTest
{
	/// <summary>
	/// These are paths under the day 6 scenes. Dials holds the hiragana dials 1 to 4.
	/// </summary>
	const string Puzzle = "Scene2D/Scene2DMode303_6/BackGround/", Confirm = "CanvasMainPopup/PopupSlidePuzzleConfirm/Frame/",
		Toilet = "Room2D/toilet/BackGround/6/", Door704 = "Scene2D/Scene2DMode704_6/BackGround/", Dials = "Scene2D/Scene2DMode104_6/BackGround/Dials/";

	public DaySixTests()
	{
		Walkthrough.Enter(6);
	}

	static void EnterToilet()
	{
		// The first toilet visit on day 6 brings the scroll tutorial. It is closed so later taps
		// reach the room.
		Play("goto goto_2d_toilet", "tap goto_2d_toilet", "wait 3", "tap CanvasMainPopup/PopupTutorialScroll/Frame/CloseButton", "wait 1");
	}

	static void Turn(params int[] dials)
	{
		// Each entry is one tap, so a dial listed twice is advanced twice.
		foreach (int d in dials) Play("tap " + Dials + d);
	}

	[Fact]
	public void TheDayIsPlayedFromItsPagesToDaySeven()
	{
		// The save left at the end of day 6 is loaded, to check what day 7 starts from.
		Walkthrough.Resume(Walkthrough.SaveAtEndOf(6));
		Assert.Equal(7, Pdc.daysData);
		Assert.Equal(Define.PROGRESS_SEVENTH_START, Pdc.storyProgress);
		Assert.Equal(120, Pdc.CalChoiceScore());
		foreach (int file in new[] { 8, 18, 20 }) Assert.True(Pdc.CheckHasFile(file));
		// No items are carried into day 7.
		Assert.Empty(Pdc.GetHasItemAll());
		Assert.True(Pdc.GetUnlockDoorData(21));
		foreach (int terror in new[] { 3, 103, 107, 108, 109, 201, 403, 505, 702, 703, 806, 807, 811, 812 }) Assert.True(Pdc.GetTerrorEffectData(terror));
	}

	// a tile away from the hole stays put; the tiles slid home open the box: achievement 13, progress 53, the remote in its place
	[Fact]
	public void SlidePuzzleSolvedGivesTheRemote()
	{
		Play("goto RoomObject_303", "tap RoomObject_303", "wait 1", "tap " + Puzzle + "Tiles/1", "wait 0.5");
		// Tile 1 is not beside the hole, so its posIdx stays 0.
		Assert.Equal(0, GameObject.Find(Puzzle + "Tiles/1").GetComponent<SlidePuzzleBtnView>().posIdx);
		foreach (int tile in Walkthrough.SlidePuzzleMoves()) Play("tap " + Puzzle + "Tiles/" + tile, "wait 0.5");
		Assert.True(Achieved(13));
		Assert.Equal(Define.PROGRESS_SIXTH_CLEAR_PUZZLE, Pdc.storyProgress);
		Play("wait 4");
		Assert.Null(GameObject.Find("House/Living/RoomObject_303"));
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode303_6"));
		Play("goto item_16", "tap item_16", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_REMOTE_CTL));
		Assert.Equal(Define.PROGRESS_SIXTH_GET_REMOTE_CTL, Pdc.storyProgress);
		Assert.Empty(Debug.Exceptions);
	}

	// the clear button: four magatama are refused, five solve the puzzle
	[Fact]
	public void SlidePuzzleIsClearedForFiveMagatama()
	{
		// The count is set to 4, one short of what the clear button takes.
		Pdc.SetMagCount(1, 4);
		Play("goto RoomObject_303", "tap RoomObject_303", "wait 1", "tap " + Puzzle + "ClearButton", "wait 1", "tap " + Confirm + "Yes", "wait 1");
		// The notice shows the refusal, and the count is unchanged.
		Assert.True(GameObject.Find(Confirm + "NoticeTxt").activeSelf);
		Assert.Equal(4, Pdc.GetMagCount());
		Play("tap " + Confirm + "No", "wait 1");
		Pdc.PlusMagCount(1, 1);
		Play("tap " + Puzzle + "ClearButton", "wait 1", "tap " + Confirm + "Yes", "wait 4.5");
		// The clear spends all five magatama.
		Assert.Equal(0, Pdc.GetMagCount());
		Assert.Equal(Define.PROGRESS_SIXTH_CLEAR_PUZZLE, Pdc.storyProgress);
		// After the clear, the remote sits in RoomObject_320.
		Assert.NotNull(GameObject.Find("House/Living/RoomObject_320/item_16"));
		Assert.Empty(Debug.Exceptions);
	}

	// the TV stays off without the remote; with it the screen, the evening news (file 20), then a face on the screen
	[Fact]
	public void TvShowsTheNewsToTheRemote()
	{
		Play("goto tv", "tap tv", "wait 1");
		Assert.Equal("古いテレビだ。電源ボタンが壊れている。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("tap CanvasMainPopup/MessageDialog", "wait 0.5");
		Equip(Define.ITEM_REMOTE_CTL);
		Play("tap tv", "wait 1");
		Assert.NotNull(GameObject.Find("House/Living/RoomObject_215"));
		Play("wait 3.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 3");
		Assert.True(Pdc.CheckHasFile(20));
		Assert.NotNull(GameObject.Find("House/Living/RoomObject_201"));
		Assert.Equal("ニュースの画面に、白い顔が映りこんだ…！", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.True(Pdc.GetTerrorEffectData(201));
		Assert.Empty(Debug.Exceptions);
	}

	// the closet on day 6: a face slides down at once; the camera is found there; closing it with the camera, a ghost comes and goes
	[Fact]
	public void ClosetHidesTheCameraAndAGhost()
	{
		Play("goto goto_2d_kids_room_oshiire", "tap goto_2d_kids_room_oshiire", "wait 1");
		// The face slides down as soon as the closet opens.
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFaceSlide"));
		Play("wait 2", "tap Scene2D/Scene2DMode101_6/BackGround/camera", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_CAMERA));
		Play("tap Scene2D/Scene2DMode101_6/CloseButton", "wait 1");
		Assert.NotNull(GameObject.Find("House/KidsRoom/ghost_1"));
		Play("wait 1");
		Assert.Null(GameObject.Find("House/KidsRoom/ghost_1"));
		Assert.True(Pdc.GetTerrorEffectData(107));
		Assert.Empty(Debug.Exceptions);
	}

	// the toilet opens from room 8 on day 6, its locked doors gone: the scroll tutorial, a message, file 8, one magatama; after 30 s a figure
	[Fact]
	public void ToiletOpensWithItsTapTargetsAndAFigureAfterThirtySeconds()
	{
		// On day 6 the toilet's locked door object is gone.
		Assert.Null(GameObject.Find("House/Toilet/toilet_door_1"));
		int magatama = Pdc.GetMagCount();
		EnterToilet();
		Play("tap " + Toilet + "Paper", "wait 0.5");
		Assert.Contains("便器の奥", TextOf("Scene2D/MessageDialog/Text"));
		// magatama_701 is tapped twice, but the count rises by one only.
		Play("tap " + Toilet + "magatama_701", "wait 0.5", "tap " + Toilet + "magatama_701", "wait 0.5",
			"tap " + Toilet + "TouchFile", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.Equal(magatama + 1, Pdc.GetMagCount());
		Assert.True(Pdc.CheckHasFile(8));
		// Since the tap that entered the toilet, about 8 s have passed. With 24 more that makes 32
		// s, past the 30 s.
		Play("wait 24");
		Assert.Equal("トイレの扉の外に、誰かが立っている…", TextOf("Scene2D/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the inner door is tied; the rope holds without the cutter, cut with it the door opens on the living key;
	// leaving the toilet with the key, a ghost waits: caught, its face (terror 812) is tapped away
	[Fact]
	public void RopeCutWithTheCutterGivesTheLivingKey()
	{
		EnterToilet();
		Play("tap " + Toilet + "Door", "wait 1", "tap " + Door704 + "Close/Door", "wait 0.5");
		Assert.Contains("ロープで固く縛られて", TextOf("Scene2D/MessageDialog/Text"));
		Play("tap " + Door704 + "Close/Rope", "wait 0.5");
		Assert.Contains("素手ではほどけない", TextOf("Scene2D/MessageDialog/Text"));
		Play("tap Scene2D/Scene2DMode704_6/CloseButton", "wait 1");
		Equip(Define.ITEM_CUTTER);
		// The 4 s wait covers cutting the rope before the door is tapped.
		Play("tap " + Toilet + "Door", "wait 1", "tap " + Door704 + "Close/Rope", "wait 4", "tap " + Door704 + "Close/Door", "wait 1",
			"tap " + Door704 + "Open/LivingKey", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_LIVING_KEY));
		Play("tap Scene2D/Scene2DMode704_6/CloseButton", "wait 1", "tap Room2D/toilet/CloseButton", "wait 2", "goto ghost_1", "wait 1");
		Walkthrough.TapAway();
		Assert.True(Pdc.GetTerrorEffectData(812));
		Assert.False(Pdc.pauseSts);
		Assert.Empty(Debug.Exceptions);
	}

	// the living room's door stays locked until the living key is used on it, which uses the key up
	[Fact]
	public void LivingRoomDoorOpensWithTheLivingKey()
	{
		Play("goto living_room_door_1", "tap living_room_door_1", "wait 0.5");
		Assert.Equal("鍵がかかっていて開かないみたい", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("tap CanvasMainPopup/MessageDialog", "wait 0.5");
		Equip(Define.ITEM_LIVING_KEY);
		// The first tap uses the key, with its 3 s. The second opens the door.
		Play("tap living_room_door_1", "wait 3", "tap living_room_door_1", "wait 1");
		Assert.True(Pdc.GetUnlockDoorData(21));
		Assert.False(Pdc.CheckHasItem(Define.ITEM_LIVING_KEY));
		Assert.True(GameObject.Find("House/Living/living_room_door_1").GetComponent<Animator>().GetBool("opened"));
		Assert.Empty(Debug.Exceptions);
	}

	// the toilet's window is dark; the camera's flash shows the photo (item 21); leaving the toilet with it, terror 703
	[Fact]
	public void WindowFlashedWithTheCameraGivesThePhoto()
	{
		EnterToilet();
		Play("tap " + Toilet + "Window", "wait 1", "tap Scene2D/Scene2DMode703_6/BackGround/Dark", "wait 0.5");
		Assert.Equal("窓の外は真っ暗で、何も見えない。", TextOf("Scene2D/MessageDialog/Text"));
		Equip(Define.ITEM_CAMERA);
		// At 0.2 s the flash layer is still up, and by 1.7 s it is gone.
		Play("tap Scene2D/Scene2DMode703_6/BackGround/Dark", "wait 0.2");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/PopupFlashLayer"));
		Play("wait 1.5");
		Assert.Null(GameObject.Find("CanvasMainPopup/PopupFlashLayer"));
		Assert.True(Pdc.CheckHasItem(Define.ITEM_TOILET_PHOTO));
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "tap Room2D/toilet/CloseButton", "wait 1");
		Assert.Equal("写真の中の子供が、こちらを見た気がした…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.True(Pdc.GetTerrorEffectData(703));
		Assert.Empty(Debug.Exceptions);
	}

	// the hiragana dials are stuck without the toilet photo, and a face comes after 3 s inside; with the photo "ねむたい"
	// gives achievement 18 and the photo's word file 18, the day's last find: the alarm rings
	[Fact]
	public void HiraganaDialsGiveFileEighteenToThePhotosWord()
	{
		Play("goto kids_room_hira", "tap kids_room_hira", "wait 1");
		Assert.Equal("ひらがなの文字盤だ。固くて動かない。何の言葉だろう…", TextOf("Scene2D/MessageDialog/Text"));
		Assert.False(GameObject.Find(Dials + "1").GetComponent<Button>().enabled);
		Play("wait 3.5");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFaceSlide"));
		Play("wait 1", "tap Scene2D/Scene2DMode104_6/CloseButton", "wait 1");
		Mmc.GetItem(Define.ITEM_TOILET_PHOTO);
		Play("tap kids_room_hira", "wait 1");
		// Achievement 18 is checked after this first set of turns, before file 18's word.
		Turn(1, 2, 2, 2, 2, 2, 4, 4, 4, 4);
		Assert.True(Achieved(18));
		Turn(1, 1, 2, 2, 3, 3, 3, 3, 4, 4, 4, 4);
		Play("wait 5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(18));
		Assert.True(Pdc.wakeUp);
		Assert.Empty(Debug.Exceptions);
	}

	// the barn door only shakes on day 6; the sixth try brings a hand through it (terror 505), then it opens as a door
	[Fact]
	public void BarnDoorShakesUntilTheSixthTry()
	{
		Play("goto barn_room_door");
		// Five tries only shake the door, and the game is not paused.
		for (int i = 0; i < 5; i++) Play("tap barn_room_door", "wait 0.5");
		Animator door = GameObject.Find("House/Warehouse/barn_room_door").GetComponent<Animator>();
		Assert.True(door.GetBool("shake"));
		Assert.False(Pdc.pauseSts);
		Play("tap barn_room_door", "wait 1");
		Assert.Equal("扉の向こうから、誰かが叩き返してきた…！", TextOf("CanvasMainPopup/MessageDialog/Text"));
		// After the hand, the next tap opens the door. Power ends 5 below the maximum.
		Play("wait 5", "tap barn_room_door", "wait 1");
		Assert.Equal(Define.MAX_POWER - 5, Pdc.power);
		Assert.True(door.GetBool("opened"));
		Assert.Empty(Debug.Exceptions);
	}

	// the hall's ghost (terror 403) stands, then fades by itself
	[Fact]
	public void HallGhostFadesByItself()
	{
		Play("goto sensor_403", "wait 1");
		Assert.NotNull(GameObject.Find("House/Hall/ghost_1"));
		Play("wait 15");
		Assert.Null(GameObject.Find("House/Hall/ghost_1"));
		Assert.Empty(Debug.Exceptions);
	}

	// the corridor's ghost (terror 806) goes when its animation ends
	[Fact]
	public void CorridorGhostGoesWhenItsAnimationEnds()
	{
		Play("goto sensor_806", "wait 1");
		Assert.NotNull(GameObject.Find("House/Corridor/ghost_806"));
		Play("wait 2");
		Assert.Null(GameObject.Find("House/Corridor/ghost_806"));
		Assert.True(Pdc.GetTerrorEffectData(806));
		Assert.Empty(Debug.Exceptions);
	}

	// the kitchen's ghost (terror 807) rushes at the player; its face is tapped away
	[Fact]
	public void KitchenGhostRushesAtThePlayer()
	{
		Play("goto sensor_807", "wait 1");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Walkthrough.TapAway();
		Assert.True(Pdc.GetTerrorEffectData(807));
		Assert.False(Pdc.pauseSts);
		Assert.Empty(Debug.Exceptions);
	}

	// by the toilet the view shakes (terror 103); the shake's end gives achievement 6
	[Fact]
	public void ToiletSoundShakesTheView()
	{
		// The Animator is taken before the sensor fires, so its enabled flag is followed across
		// the shake.
		Animator shake = GameObject.Find("Player/FirstPersonCharacter").GetComponent<Animator>();
		Play("goto sensor_103", "wait 1");
		Assert.True(shake.enabled);
		Play("wait 1.5");
		Assert.False(shake.enabled);
		Assert.True(Achieved(6));
		Assert.Empty(Debug.Exceptions);
	}

	// on day 6 the bed's confirm first brings a scare (terror 3), once
	[Fact]
	public void BedConfirmScaresOnce()
	{
		// wakeUp is forced on so that the bed asks to confirm.
		Pdc.wakeUp = true;
		Play("goto RoomObject_101", "tap RoomObject_101", "wait 1");
		Assert.Equal("ベッドの下で、何かが動いた気がする…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		// On the second tap the confirm comes without the message, so the scare shows once only.
		Play("wait 3", "tap CanvasMainPopup/PopupConfirmWakeUp/Frame/No", "wait 1", "tap RoomObject_101", "wait 1");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/PopupConfirmWakeUp"));
		Assert.Null(GameObject.Find("CanvasMainPopup/MessageDialog"));
		Assert.True(Pdc.GetTerrorEffectData(3));
		Assert.Empty(Debug.Exceptions);
	}
}
