using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The days as a new player plays them, typed line by line. Each day is played once per run: the save
// that the game writes at its end is kept, and the next day's tests start from a copy of it.
static class Walkthrough
{
	/// <summary>
	/// This prefix is a bare path. Menu, Candle, Safe, Toilet and Puzzle have "tap " added where
	/// they are used, while Dial, Bath, T, Bowl, Tank, Lock, Boxes and Commit already start with
	/// it.
	/// </summary>
	const string Menu = "CanvasMainPopup/PopupMenuItem/Frame/";
	static readonly Dictionary<int, string> saves = new Dictionary<int, string>();
	/// <summary>
	/// Indexed by day number. Slot 0 is empty, so days[1] is day one.
	/// </summary>
	static readonly Action[] days = { null, DayOne, DayTwo, DayThree, DayFour, DayFive, DaySix, DaySeven };

	/// <summary>
	/// Each string is one step of GameTest's script: "tap" an object by its path, "goto" an object,
	/// or "wait" a number of seconds.
	/// </summary>
	static void Play(params string[] lines) { GameTest.Play(lines); }

	// the item menu: the item, its detail, equip
	internal static void Equip(int itemId)
	{
		Play("tap CanvasUI/MenuItem", "wait 1", "tap " + Menu + "ScrollView/Contents/ItemEquipBtn_" + itemId, "wait 0.5",
			"tap " + Menu + "Detail/EquipBtn", "wait 0.5", "tap " + Menu + "CloseButton", "wait 1");
	}

	// the item menu: the item, its detail, search, the spot that shows ~1.5 s later; what it hides shows ~4 s after
	internal static void Search(int itemId)
	{
		Play("tap CanvasUI/MenuItem", "wait 1", "tap " + Menu + "ScrollView/Contents/ItemEquipBtn_" + itemId, "wait 0.5",
			"tap " + Menu + "Detail/SearchBtn", "wait 3.5", "tap CanvasMainPopup/PopupSearchItem/Frame/ItemImage/TouchPoint", "wait 4");
	}

	// the ghost's face, tapped until it goes
	internal static void TapAway()
	{
		// A fixed number of taps with no check in between. The 3 s wait after them gives the face
		// time to go before the next step.
		for (int i = 0; i < 15; i++) Play("tap CanvasMainPopup/SceneTerrorFace/TerrorFace");
		Play("wait 3");
	}

	// the alarm clock, the bed, the end of the day's pages and its two questions
	internal static void GoToBed(int answer1, int answer2)
	{
		// answer1 and answer2 pick the Answer object by number, so they must name answers that
		// exist in each question's AnswerGroup.
		Play("goto RoomObject_101", "tap RoomObject_101", "wait 1", "tap CanvasMainPopup/PopupConfirmWakeUp/Frame/Yes", "wait 2",
			"tap CanvasMainPopup/SceneEndOfDay/Frame", "wait 2", "tap CanvasMainPopup/SceneEndOfDay/Frame", "wait 2",
			"tap CanvasMainPopup/SceneDaysChoice/AnswerGroup/Answer" + answer1, "wait 0.2", "tap CanvasMainPopup/SceneDaysChoice/CommitButton", "wait 2",
			"tap CanvasMainPopup/SceneEndOfDay/Frame", "wait 2",
			"tap CanvasMainPopup/SceneDaysChoice/AnswerGroup/Answer" + answer2, "wait 0.2", "tap CanvasMainPopup/SceneDaysChoice/CommitButton", "wait 4");
	}

	// a new game to day 2's pages: the menu tutorial, the key and the door, the hint tutorial, the cabinet and its scare,
	// the bear, the lamp, the questions
	static void DayOne()
	{
		StartTests.Launch();
		StartTests.NewGame();
		Play("tap CanvasMainPopup/PopupTutorialMoveAndCamera/Page1/Next", "wait 1", "tap CanvasMainPopup/PopupTutorialMoveAndCamera/SkipButton", "wait 1",
			"tap CanvasMainPopup/PopupConfirmSkipTutorial/Frame/Yes", "wait 2",
			"goto item_1", "wait 1", "tap CanvasMainPopup/PopupTutorialMenu/Frame/CloseButton", "wait 1",
			"tap item_1", "wait 2", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1",
			"tap CanvasMainPopup/PopupTutorialItem/Frame/CloseButton", "wait 1", "tap CanvasMainPopup/PopupTutorialItem/Frame/CloseButton", "wait 1");
		Equip(Define.ITEM_CHILD_KEY);
		Play("goto kids_room_door_1", "tap kids_room_door_1", "wait 3",
			"goto chest_drawer", "wait 1", "tap CanvasMainPopup/PopupTutorialHint/Frame/CloseButton", "wait 1", "tap chest_drawer", "wait 1",
			"tap Scene2D/Scene2DMode102_1/BackGround/Line_1/Toggle1", "tap Scene2D/Scene2DMode102_1/BackGround/Line_2/Toggle3",
			"tap Scene2D/Scene2DMode102_1/BackGround/Line_3/Toggle2", "tap Scene2D/Scene2DMode102_1/BackGround/Line_4/Toggle1", "wait 1",
			"tap Scene2D/MessageDialog", "wait 8", "tap CanvasMainPopup/PopupTutorialDamage/Frame/CloseButton", "wait 1", "goto ghost_1", "wait 1");
		TapAway();
		Play("goto chest_drawer", "tap chest_drawer", "wait 2", "goto item_2", "tap item_2", "wait 2", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Search(Define.ITEM_BEARS_DOLL);
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1",
			"goto file_7", "tap file_7", "wait 2", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"tap CanvasMainPopup/PopupTutorialArchive/Frame/CloseButton", "wait 1");
		Equip(Define.ITEM_EXTENSION_CODE);
		Play("goto desk_lamp", "tap desk_lamp", "wait 8", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 3",
			"tap CanvasMainPopup/MessageDialog", "wait 3", "tap CanvasMainPopup/PopupTutorialWakeUp/Frame/CloseButton", "wait 1");
		GoToBed(2, 2);
	}

	// the first ghost, the window's ghost, the toy box (wrong once), the bar's box, the sensors, the graffiti,
	// the drawer that slams, the cassette and the alarm, the questions
	static void DayTwo()
	{
		Play("tap CanvasMainPopup/PopupTutorialSearch/Frame/CloseButton", "wait 1",
			"goto kids_room_window", "tap kids_room_window", "wait 8", "tap Scene2D/MessageDialog", "wait 1", "tap Scene2D/Scene2DMode1_2/CloseButton", "wait 1",
			"goto sensor_802", "wait 2", "tap CanvasMainPopup/PopupTutorialGhost/Frame/CloseButton", "wait 0.5");
		TapAway();
		Play("goto toy_box", "tap toy_box", "wait 1");
		// "wait" is not a button. It puts a 2 s pause between the first four taps and the four
		// that follow.
		foreach (string b in new[] { "1", "2", "3", "4", "wait", "3", "1", "4", "2" })
			Play(b == "wait" ? "wait 2" : "tap Scene2D/Scene2DMode103_2/BackGround/Buttons/" + b);
		Play("wait 4.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 2");
		Equip(Define.ITEM_BAR);
		Play("goto nailed_box", "tap nailed_box", "wait 4.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1",
			"goto sensor_501", "wait 8", "goto sensor_502", "wait 5",
			"goto wall_graffiti", "tap wall_graffiti", "wait 4.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto writing desk_drawer", "tap writing desk_drawer", "wait 1", "goto file_1", "tap file_1", "wait 1.5",
			"tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 4");
		Equip(Define.ITEM_CASSETTE);
		Play("goto cassette_player", "tap cassette_player", "wait 7.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 2",
			"tap CanvasMainPopup/MessageDialog", "wait 1");
		GoToBed(1, 2);
	}

	// the safe locked in the dark, the bag and its scares, the taped box (without the cutter first), the newspaper,
	// the frame that turns, the candle (without the lighter first; closed while lit, then burnt out), the safe
	// (a wrong number first) and the alarm, the questions
	static void DayThree()
	{
		const string Candle = "Scene2D/Scene2DMode301_3/", Safe = "Scene2D/Scene2DMode302_3/BackGround/Buttons/";
		Play("goto safe_box", "tap safe_box", "wait 1", "tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode302_3/CloseButton", "wait 1",
			"goto item_6", "tap item_6", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 3.5");
		Search(Define.ITEM_BAG);
		// The box is tapped before the cutter is equipped and its message closed. The second tap,
		// after Equip, is the one that opens it.
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "goto cardboard_box", "tap cardboard_box", "wait 1", "tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_CUTTER);
		Play("tap cardboard_box", "wait 4.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto file_11", "tap file_11", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1", "goto sensor_830", "wait 4",
			"goto RoomObject_301", "tap RoomObject_301", "wait 1", "tap " + Candle + "BackGround/FireButton", "wait 0.5", "tap Scene2D/MessageDialog",
			"tap " + Candle + "CloseButton", "wait 1",
			"goto cupboard_drawer", "tap cupboard_drawer", "wait 1", "goto item_8", "tap item_8", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Equip(Define.ITEM_LIGHTER);
		Play("goto RoomObject_301", "tap RoomObject_301", "wait 1", "tap " + Candle + "BackGround/FireButton", "wait 2", "tap " + Candle + "CloseButton", "wait 5.5",
			"tap RoomObject_301", "wait 1", "tap " + Candle + "BackGround/FireButton", "wait 14",
			"goto safe_box", "tap safe_box", "wait 1");
		// As on day 2, "wait" splits the taps into two tries, here with a 1 s pause.
		foreach (string b in new[] { "2", "3", "4", "wait", "2", "2", "4" })
			Play(b == "wait" ? "wait 1" : "tap " + Safe + b);
		Play("wait 4.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 4");
		GoToBed(3, 1);
	}

	// the sink's close-up, the stove's dials (wrong once), the knife's scare and its ghost, the knife in the drawer, the kitchen's
	// shadow; the straw doll and its nail; the barn's box (shut once) and the barn's ghost; the bath cabinet's face; the bath door
	// (locked once); the bath: the tub, the magatama, the wall (bare-handed once) and the diary; the corridor's ghost; the questions
	static void DayFour()
	{
		const string Dial = "tap Scene2D/Scene2DMode401_4/BackGround/Dials/", Bath = "tap Room2D/bath_room/BackGround/4/";
		Play("goto kitchen_sink", "tap kitchen_sink", "wait 1", "tap Scene2D/Scene2DMode402_4/BackGround/drain", "wait 1", "tap Scene2D/MessageDialog",
			"tap Scene2D/Scene2DMode402_4/BackGround/cupboard_402", "wait 1.5", "tap Scene2D/Scene2DMode402_4/CloseButton", "wait 1",
			"goto konro_drawer", "tap konro_drawer", "wait 1", Dial + 1, Dial + 2, Dial + 3, Dial + 4, "wait 1",
			Dial + 1, "wait 1", Dial + 1, "wait 1", Dial + 3, "wait 10", "goto ghost_1", "wait 1",
			"goto konro_drawer", "tap konro_drawer", "wait 1", "goto file_16", "tap file_16", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto konro_drawer", "tap konro_drawer", "wait 1", "goto sensor_803", "wait 6",
			"goto kamidana", "tap kamidana", "wait 1", "tap Scene2D/Scene2DMode702_4/BackGround/Doll", "wait 1.5",
			"tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "tap Scene2D/Scene2DMode702_4/CloseButton", "wait 1");
		Search(Define.ITEM_STRAW_MAN);
		// The first tap, without the nail, only brings up a message. The tap after Equip is the
		// one that counts.
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "goto RoomObject_503", "tap RoomObject_503", "wait 1", "tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_IRON_NAIL);
		Play("tap RoomObject_503", "wait 4.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "goto sensor_1", "wait 4", "goto ghost_1", "wait 1");
		TapAway();
		// The door is tried before the key is equipped, and the message is tapped away before
		// Equip opens the menu.
		Play("goto sensor_805", "wait 4", "goto bath_door", "tap bath_door", "wait 1", "tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_BATH_KEY);
		Play("tap bath_door", "wait 4", "tap bath_door", "wait 1", Bath + "Bathtub", "wait 1", "tap Scene2D/MessageDialog", Bath + "Drain", "wait 1",
			Bath + "Break", "wait 1", "tap Scene2D/MessageDialog", "wait 1");
		Equip(Define.ITEM_BAR);
		Play(Bath + "Break", "wait 4", Bath + "Break/Diary", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 4",
			"tap Room2D/bath_room/CloseButton", "wait 1", "goto sensor_808", "wait 2");
		TapAway();
		GoToBed(2, 3);
	}

	// the bookshelf (wrong once, then the bat), the drawing pad, the letter, the mirror and its ghost, the wooden
	// doll in the living's drawer, the hand light; in the bath the shade (dark once, then lit), the bathtub's lid
	// and its ghost, the diary and the alarm, the questions
	static void DayFive()
	{
		Play("goto bookshelf", "tap bookshelf", "wait 1", "tap Scene2D/Scene2DMode502_5/BackGround/Book", "wait 0.5",
			"tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode502_5/CloseButton", "wait 1",
			"goto item_15", "tap item_15", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Equip(Define.ITEM_BASEBALL_BAT);
		Play("goto bookshelf", "tap bookshelf", "wait 1", "tap Scene2D/Scene2DMode502_5/BackGround/Book", "wait 4.5",
			"tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto file_13", "tap file_13", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto file_15", "tap file_15", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto item_18", "tap item_18", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 4");
		TapAway();
		Search(Define.ITEM_MIRROR);
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1",
			"goto drawer3_1", "tap drawer3_1", "wait 1", "goto item_12", "tap item_12", "wait 1.5",
			"tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Search(Define.ITEM_WOODEN_DOLL);
		Play("tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto item_17", "tap item_17", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Play("goto bath_door", "tap bath_door", "wait 1",
			"tap Room2D/bath_room/BackGround/5/Shade", "wait 1", "tap Scene2D/Scene2DMode603_5/BackGround/Shade", "wait 0.5",
			"tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode603_5/CloseButton", "wait 1");
		Equip(Define.ITEM_HAND_LIGHT);
		Play("tap Room2D/bath_room/BackGround/5/Shade", "wait 1", "tap Scene2D/Scene2DMode603_5/BackGround/Shade", "wait 0.5",
			"tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode603_5/CloseButton", "wait 1",
			"tap Room2D/bath_room/BackGround/5/Lid2", "wait 1", "tap Scene2D/Scene2DMode602_5/BackGround/CloseLid", "wait 0.5",
			"tap Scene2D/Scene2DMode602_5/BackGround/OpenLid", "wait 0.5", "tap Scene2D/Scene2DMode602_5/BackGround/CloseLid", "wait 4.5");
		TapAway();
		Play("tap Scene2D/Scene2DMode602_5/BackGround/OpenLid/Diary", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 4",
			"tap Scene2D/Scene2DMode602_5/CloseButton", "wait 1", "tap Room2D/bath_room/CloseButton", "wait 1");
		GoToBed(1, 2);
	}

	/// <summary>
	/// Toilet is day 6's room (BackGround/6), while day 7 builds its own prefix in DaySevenToilet.
	/// Puzzle is shared by DaySix and SlidePuzzleMoves.
	/// </summary>
	const string Toilet = "Room2D/toilet/BackGround/6/", Puzzle = "Scene2D/Scene2DMode303_6/BackGround/Tiles/";

	// the slide puzzle's tiles a player slides, one after another, to bring each tile home (hole last)
	internal static int[] SlidePuzzleMoves()
	{
		int[] board = new int[16];
		// Each tile's posIdx gives the cell it sits in, and the tile's number is written there.
		// The one cell no tile claims keeps its 0 and stands for the hole. The goal string below
		// implies row-major cells with the hole last, at 15. A tile missing from the scene makes
		// Find return null, and the GetComponent call then throws.
		for (int k = 1; k <= 15; k++) board[GameObject.Find(Puzzle + k).GetComponent<SlidePuzzleBtnView>().posIdx] = k;
		string goal = "1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,0";
		// The starting board's parent is null, which is where the walk back from the goal stops.
		Dictionary<string, (string, int)> from = new Dictionary<string, (string, int)> { [string.Join(",", board)] = (null, 0) };
		Queue<int[]> queue = new Queue<int[]>(new[] { board });
		// This is a breadth-first search over whole boards, keyed by their comma-joined text, so
		// the first path found to the goal is a shortest one. An already solved board skips the
		// loop and yields no moves. If the goal can't be reached, the queue runs dry and Dequeue
		// throws InvalidOperationException.
		for (int[] b = queue.Dequeue(); string.Join(",", b) != goal; b = queue.Dequeue()) {
			int h = Array.IndexOf(b, 0);
			// The neighbours of the hole h are the cells above, below, left and right. A left or
			// right step that would wrap to the next row becomes -1 and is skipped with the
			// out-of-range ones. For example, h = 4 (column 0) gives 0, 8, -1 and 5.
			foreach (int n in new[] { h - 4, h + 4, h % 4 > 0 ? h - 1 : -1, h % 4 < 3 ? h + 1 : -1 }) {
				if (n < 0 || n > 15) continue;
				int[] c = (int[])b.Clone();
				// The tile at n slides into the hole, so tapping tile b[n] is the move that leads
				// from b to c.
				c[h] = c[n]; c[n] = 0;
				// TryAdd fails for a board already seen, so each board is queued once and keeps
				// the parent it was first reached from.
				if (from.TryAdd(string.Join(",", c), (string.Join(",", b), b[n]))) queue.Enqueue(c);
			}
		}
		List<int> moves = new List<int>();
		// This walks from the goal back to the start and prepends each step's tile, so the list
		// comes out in play order. For example, the board "1,…,13,14,0,15" is one step from the
		// goal and gives [15].
		for (string k = goal; from[k].Item1 != null; k = from[k].Item1) moves.Insert(0, from[k].Item2);
		return moves.ToArray();
	}

	// the slide puzzle (a far tile first) and the remote, the TV, the closet's camera, the toilet's sound, the toilet:
	// its note, magatama, file, the rope (without, then with the cutter), the living key, the ghost at the door; the
	// living-room door; the toilet's window flashed with the camera, the photo; the hiragana dials (wrong first);
	// the barn door, the sensors' ghosts, the questions
	static void DaySix()
	{
		// Tile 1 is tapped before the moves are worked out, and SlidePuzzleMoves sees the board as
		// it is after that tap.
		Play("goto RoomObject_303", "tap RoomObject_303", "wait 1", "tap " + Puzzle + "1", "wait 0.5");
		// SlidePuzzleMoves runs once, before the loop, and reads the tiles as they lie after the
		// tap on tile 1 above. The taps then follow that plan without reading the board again.
		foreach (int tile in SlidePuzzleMoves()) Play("tap " + Puzzle + tile, "wait 0.5");
		Play("wait 4", "goto item_16", "tap item_16", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1",
			"goto tv", "tap tv", "wait 1", "tap CanvasMainPopup/MessageDialog", "wait 0.5");
		Equip(Define.ITEM_REMOTE_CTL);
		Play("tap tv", "wait 4.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 6",
			"goto goto_2d_kids_room_oshiire", "tap goto_2d_kids_room_oshiire", "wait 3", "tap Scene2D/Scene2DMode101_6/BackGround/camera", "wait 1.5",
			"tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "tap Scene2D/Scene2DMode101_6/CloseButton", "wait 3",
			"goto sensor_103", "wait 3", "goto goto_2d_toilet", "tap goto_2d_toilet", "wait 3", "tap CanvasMainPopup/PopupTutorialScroll/Frame/CloseButton", "wait 1",
			"tap " + Toilet + "Paper", "wait 1", "tap " + Toilet + "magatama_701", "wait 1", "tap " + Toilet + "TouchFile", "wait 1.5",
			"tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1", "tap " + Toilet + "Door", "wait 1",
			"tap Scene2D/Scene2DMode704_6/BackGround/Close/Door", "wait 1", "tap Scene2D/Scene2DMode704_6/BackGround/Close/Rope", "wait 1",
			"tap Scene2D/Scene2DMode704_6/CloseButton", "wait 1");
		Equip(Define.ITEM_CUTTER);
		Play("tap " + Toilet + "Door", "wait 1", "tap Scene2D/Scene2DMode704_6/BackGround/Close/Rope", "wait 4",
			"tap Scene2D/Scene2DMode704_6/BackGround/Close/Door", "wait 1", "tap Scene2D/Scene2DMode704_6/BackGround/Open/LivingKey", "wait 1.5",
			"tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "tap Scene2D/Scene2DMode704_6/CloseButton", "wait 12",
			"tap Room2D/toilet/CloseButton", "wait 2", "goto ghost_1", "wait 1");
		TapAway();
		Play("goto living_room_door_1", "tap living_room_door_1", "wait 1", "tap CanvasMainPopup/MessageDialog", "wait 0.5");
		Equip(Define.ITEM_LIVING_KEY);
		Play("tap living_room_door_1", "wait 3", "tap living_room_door_1", "wait 1",
			"goto goto_2d_toilet", "tap goto_2d_toilet", "wait 2", "tap " + Toilet + "Window", "wait 1", "tap Scene2D/Scene2DMode703_6/BackGround/Dark", "wait 1");
		Equip(Define.ITEM_CAMERA);
		Play("tap Scene2D/Scene2DMode703_6/BackGround/Dark", "wait 2", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1",
			"tap Room2D/toilet/CloseButton", "wait 4", "goto kids_room_hira", "tap kids_room_hira", "wait 1");
		// 0 is not a dial. It stands for a 5 s pause between the first tap and the rest.
		foreach (int dial in new[] { 1, 0, 1, 1, 2, 3, 3, 3, 3, 4, 4 }) Play(dial == 0 ? "wait 5" : "tap Scene2D/Scene2DMode104_6/BackGround/Dials/" + dial);
		Play("wait 5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 4", "goto barn_room_door");
		// The door is tapped six times in a row, half a second apart.
		for (int i = 0; i < 6; i++) Play("tap barn_room_door", "wait 0.5");
		Play("wait 6", "goto sensor_403", "wait 2", "goto sensor_806", "wait 4", "goto sensor_807", "wait 1");
		TapAway();
		GoToBed(2, 3);
	}

	// day 7's toilet: its file (21), the bowl's lid tapped until the weapon and its blood show, the tank's lever
	// (pulled with the lid open once, then flushed three times) and the number under its lid; out again
	internal static void DaySevenToilet()
	{
		const string T = "tap Room2D/toilet/BackGround/7/", Bowl = "tap Scene2D/Scene2DMode707_7/BackGround/", Tank = "tap Scene2D/Scene2DMode709_7/BackGround/";
		Play("goto goto_2d_toilet", "tap goto_2d_toilet", "wait 2", T + "TouchFile", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			T + "Bowl", "wait 1");
		// Odd i closes the lid and even i opens it, so i = 1 to 7 gives four closes and three
		// opens, ending with a close.
		for (int i = 1; i <= 7; i++) Play(Bowl + (i % 2 == 1 ? "CloseLid" : "OpenLid"), "wait 0.5");
		Play("wait 2", Bowl + "OpenLid/Weapon", "wait 0.5", "tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode707_7/CloseButton", "wait 1",
			T + "Tank", "wait 1", Tank + "CloseLid", "wait 0.5", Tank + "OpenLid/TapPoint", "wait 0.5", "tap Scene2D/MessageDialog",
			Tank + "Lever", "wait 0.5", "tap Scene2D/MessageDialog", Tank + "OpenLid", "wait 0.5");
		// Each pull of the lever raises a message, and it is tapped away before the next pull.
		for (int i = 0; i < 3; i++) Play(Tank + "Lever", "wait 0.5", "tap Scene2D/MessageDialog");
		Play(Tank + "CloseLid", "wait 1", "tap Scene2D/Scene2DMode709_7/CloseButton", "wait 1", "tap Room2D/toilet/CloseButton", "wait 1");
	}

	// the barn's boxes still locked; the living's drawer (a wrong number first) and the desk key; the barn's boxes (a wrong order
	// first), the doll's note, the wall's writing and the diary in the drawer; the ringing phone; the kitchen's and the barn's
	// ghosts, the corridor's quake, the hall's ghost; the bath's fading ghost; the console's drawer (locked once) and the couple's
	// photo, the alarm; the torn family photo; the power back for two magatama; the questions, and the ending begins
	static void DaySeven()
	{
		const string Lock = "tap Scene2D/Scene2DMode203_7/BackGround/Dials/", Boxes = "tap Scene2D/Scene2DMode503_7/BackGround/Boxes/",
			Commit = "tap Scene2D/Scene2DMode503_7/BackGround/Commit";
		// The boxes are looked at before the desk key is found, and the lock is tried once with
		// other dials before its number is set.
		Play("goto RoomObject_526", "tap RoomObject_526", "wait 1", "tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode503_7/CloseButton", "wait 1",
			"goto drawer_1", "tap drawer_1", "wait 1", Lock + "1/Up", Lock + "2/Up", Lock + "3/Up", "wait 1",
			Lock + "1/Down", Lock + "1/Down", Lock + "1/Down", Lock + "1/Down", Lock + "1/Down", Lock + "2/Up", "wait 4.5",
			"tap drawer_1", "wait 1", "goto item_20", "tap item_20", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1",
			"goto RoomObject_526", "tap RoomObject_526", "wait 1", Boxes + 1, Boxes + 2, Boxes + 3, Boxes + 4, Commit, "wait 1.5",
			Boxes + 2, Boxes + 4, Boxes + 1, Boxes + 3, Commit, "wait 4.5",
			"goto file_22", "tap file_22", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 6",
			"goto file_6", "tap file_6", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1",
			"goto sensor_5", "wait 3.5", "goto RoomObject_470", "tap RoomObject_470", "wait 3.5",
			"goto sensor_404", "wait 3.5", "goto sensor_504", "wait 5", "goto sensor_809", "wait 5", "goto sensor_810", "wait 2");
		TapAway();
		Play("goto bath_door", "tap bath_door", "wait 1", "tap Room2D/bath_room/BackGround/4/Bathtub", "wait 5", "tap Room2D/bath_room/CloseButton", "wait 1",
			"goto console_table1_drawer", "tap console_table1_drawer", "wait 1", "tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_DESK_KEY);
		Play("tap console_table1_drawer", "wait 1", "tap CanvasMainPopup/MessageDialog", "tap console_table1_drawer", "wait 1",
			"goto file_23", "tap file_23", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 4");
		DaySevenToilet();
		Play("tap CanvasUI/MenuArchive", "wait 1", "tap CanvasMainPopup/PopupMenuArchive/Frame/ScrollView/Contents/ArchiveBtn_7", "wait 1",
			"tap CanvasMainPopup/PopupDetailArchive/Frame/CloseButton", "wait 1", "tap CanvasMainPopup/PopupMenuArchive/Frame/CloseButton", "wait 1",
			"tap CanvasUI/MenuMagatama", "wait 1", "tap CanvasMainPopup/PopupMenuMagatama/Frame/RecoveryBtn", "wait 1",
			"tap CanvasMainPopup/PopupPowerMagatama/Frame/Yes", "wait 1");
		GoToBed(2, 3);
	}

	// the save file that the game wrote at the end of that day, the days before played once per run (after day 7 the ending is on
	// the screen: the game goes on from there)
	internal static string SaveAtEndOf(int day)
	{
		// A day is played at most once per process. Later callers share the same kept file, and
		// Resume only ever plays on a copy of it.
		if (saves.TryGetValue(day, out string save)) return save;
		// Day 1 has no earlier save, and DayOne launches a new game itself. Any later day first
		// plays or reuses every day before it, through Enter and SaveAtEndOf(day - 1).
		if (day > 1) Enter(day);
		// days[0] is null, so only days 1 to 7 can be asked for.
		days[day]();
		// Each finished day leaves storyProgress at ten times the day plus one, e.g. 31 after day
		// 3. After day 7 the check is the ending scene instead.
		if (day < 7) Assert.Equal(day * 10 + 1, PlayerDataController.GetInstance().storyProgress);
		else Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneEnding"));
		Assert.Empty(Debug.Exceptions);
		// A fresh Guid in the name keeps one run's saves from overwriting another's in the shared
		// temp folder.
		save = Path.Combine(Path.GetTempPath(), "end-of-day-" + day + "-" + Guid.NewGuid().ToString("N") + ".json");
		// UNITY_PLAYERPREFS names the file the game is being played on. It is copied as soon as
		// the day's checks pass, before anything else can write to it.
		File.Copy(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"), save);
		return saves[day] = save;
	}

	// the save at the end of the day before, the title's Continue, the day's real-world and title pages: in the house
	internal static void Enter(int day)
	{
		// This recursion is how the days before get played in order, on the first call only.
		Resume(SaveAtEndOf(day - 1));
		Play("tap CanvasMainPopup/SceneTitle/Contents/Frame/Continue", "wait 3", "tap CanvasMainPopup/SceneRealPart/Frame", "wait 2",
			"tap CanvasMainPopup/SceneRealPart/SkipButton", "wait 5", "tap CanvasMainPopup/SceneDaysBegin/Frame", "wait 4",
			"tap CanvasMainPopup/SceneDaysBegin/Frame", "wait 3", "tap CanvasMainPopup/SceneDaysBegin/Frame", "wait 3");
		// The Continue and the day's opening pages must land on the asked day, or the day's script
		// would run in the wrong one.
		Assert.Equal(day, PlayerDataController.GetInstance().daysData);
	}

	// the app started again on a copy of that save
	internal static void Resume(string save)
	{
		// The game is pointed at a new copy so that playing on never changes the kept save, which
		// other tests copy too.
		string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		File.Copy(save, prefs);
		// The variable is set before Launch, and SaveAtEndOf later copies from whatever file it
		// names.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		StartTests.Launch();
	}
}
