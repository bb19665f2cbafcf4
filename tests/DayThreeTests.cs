using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 3's pieces as a player types them, from the save that day 2's walkthrough left.
public class DayThreeTests : GameTest
{
	const string Menu = "CanvasMainPopup/PopupMenuItem/Frame/";
	/// <summary>
	/// Candle is the candle's scene. Safe holds the safe's four dial buttons.
	/// </summary>
	const string Candle = "Scene2D/Scene2DMode301_3/", Safe = "Scene2D/Scene2DMode302_3/BackGround/Buttons/";

	public DayThreeTests()
	{
		Walkthrough.Enter(3);
	}

	// the app started again on the save as it is now, and continued
	static void Continue()
	{
		// The app restarts on the save as it stands, so the checks show what was stored.
		Walkthrough.Resume(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"));
		Play("tap CanvasMainPopup/SceneTitle/Contents/Frame/Continue", "wait 3");
	}

	static string SpriteOf(string path) { return GameObject.Find(path).GetComponent<Image>().sprite.name; }

	[Fact]
	public void TheDayIsPlayedFromItsPagesToDayFour()
	{
		// Day 3's end leads to day 4 with score 60 and the lighter not kept.
		Walkthrough.Resume(Walkthrough.SaveAtEndOf(3));
		Assert.Equal(4, Pdc.daysData);
		Assert.Equal(Define.PROGRESS_FOURTH_START, Pdc.storyProgress);
		Assert.Equal(60, Pdc.CalChoiceScore());
		foreach (int file in new[] { 14, 2, 11 }) Assert.True(Pdc.CheckHasFile(file));
		Assert.True(Pdc.CheckHasItem(Define.ITEM_BAR));
		Assert.True(Pdc.CheckHasItem(Define.ITEM_CUTTER));
		Assert.False(Pdc.CheckHasItem(Define.ITEM_LIGHTER));
		Assert.True(Pdc.GetTerrorEffectData(301));
	}

	// the kitchen cupboard's drawer opens on the lighter
	[Fact]
	public void CupboardDrawerHoldsTheLighter()
	{
		Play("goto cupboard_drawer", "tap cupboard_drawer", "wait 1");
		Assert.True(GameObject.Find("House/Kitchen/cupboard_drawer").GetComponent<Animator>().GetBool("opened"));
		Assert.NotNull(GameObject.Find("House/Kitchen/cupboard_drawer/item_8"));
		Play("goto item_8", "tap item_8", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_LIGHTER));
		Assert.Empty(Debug.Exceptions);
	}

	// without the lighter the candle has its message; lit, its ghost shows and it burns for ten seconds: progress 23,
	// the candle gone from the hall; tapped as the scene closes, or started again, the candle is burnt out
	[Fact]
	public void CandleBurnsOutOnTheLighter()
	{
		// Without the lighter, the fire button only shows its message.
		Play("goto RoomObject_301", "tap RoomObject_301", "wait 1", "tap " + Candle + "BackGround/FireButton", "wait 0.5");
		Assert.Equal("古いロウソクだ。火をつけるものがあれば…", TextOf("Scene2D/MessageDialog/Text"));
		Play("tap Scene2D/MessageDialog", "tap " + Candle + "CloseButton", "wait 1");
		Equip(Define.ITEM_LIGHTER);
		Play("tap RoomObject_301", "wait 1", "tap " + Candle + "BackGround/FireButton", "wait 0.5");
		Assert.Equal("candle_fire_1", SpriteOf(Candle + "BackGround/FireButton"));
		Assert.NotNull(GameObject.Find(Candle + "BackGround/Ghost"));
		// The candle burns for ten seconds, then progress moves on and the candle leaves the hall.
		Play("wait 10");
		Assert.Equal(Define.PROGRESS_THIRD_USE_LIGHTER, Pdc.storyProgress);
		Assert.Equal("candle_2", SpriteOf(Candle + "BackGround"));
		Assert.Null(GameObject.Find(Candle + "BackGround/Ghost"));
		Assert.Null(GameObject.Find("House/Hall/RoomObject_301"));
		// By now the candle's scene has closed, and the tap lands as it closes. The burnt-out
		// message gives the safe's number.
		Play("wait 3", "tap " + Candle + "BackGround/FireButton", "wait 0.5");
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode301_3"));
		Assert.Equal("燃え尽きたロウソクだ。燭台の底に「０３１２」と刻まれている。", TextOf("Scene2D/MessageDialog/Text"));
		// The burnt-out state survives a restart.
		Continue();
		Play("goto RoomObject_301", "tap RoomObject_301", "wait 1");
		Assert.Equal("candle_2", SpriteOf(Candle + "BackGround"));
		Assert.Null(GameObject.Find(Candle + "BackGround/CandleGroup/Candle"));
		Play("tap " + Candle + "BackGround/FireButton", "wait 0.5");
		Assert.Equal("燃え尽きたロウソクだ。燭台の底に「０３１２」と刻まれている。", TextOf("Scene2D/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the lit candle closed: a breath from behind costs power, once; lit again it has no ghost, and closing costs nothing
	[Fact]
	public void ClosingTheLitCandleScaresOnce()
	{
		Equip(Define.ITEM_LIGHTER);
		Play("goto RoomObject_301", "tap RoomObject_301", "wait 1", "tap " + Candle + "BackGround/FireButton", "wait 1",
			"tap " + Candle + "CloseButton", "wait 2");
		Assert.Equal("背後から、冷たい息がかかった…！", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("wait 3.5");
		Assert.True(Pdc.GetTerrorEffectData(301));
		// The breath costs 10 power, once.
		Assert.Equal(Define.MAX_POWER - 10, Pdc.power);
		Play("tap RoomObject_301", "wait 1", "tap " + Candle + "BackGround/FireButton", "wait 1");
		Assert.Null(GameObject.Find(Candle + "BackGround/Ghost"));
		Play("tap " + Candle + "CloseButton", "wait 6");
		Assert.Equal(Define.MAX_POWER - 10, Pdc.power);
		Assert.Equal(Define.PROGRESS_THIRD_BEGIN_END, Pdc.storyProgress);
		Assert.Empty(Debug.Exceptions);
	}

	// in the dark the safe's dials do not turn; once the candle has burnt out, a wrong number changes nothing and
	// 0312 opens it on file 14, the day's last find: the alarm rings
	[Fact]
	public void SafeOpensToTheCandlesNumber()
	{
		Play("goto safe_box", "tap safe_box", "wait 1");
		Assert.Equal("古い金庫だ。暗くてダイヤルの数字がよく見えない…", TextOf("Scene2D/MessageDialog/Text"));
		// In the dark, dial 1 stays at safe_0.
		Play("tap Scene2D/MessageDialog", "tap " + Safe + "1");
		Assert.Equal("safe_0", SpriteOf(Safe + "1"));
		Play("tap Scene2D/Scene2DMode302_3/CloseButton", "wait 1");
		// Progress is moved to the candle's burnt-out step, which is what lets the dials turn.
		Mmc.UpdateStoryProgress(Define.PROGRESS_THIRD_USE_LIGHTER);
		// One tap each on dials 2 to 4 gives 0, 1, 1, 1. That is wrong, and the dials stay usable.
		Play("tap safe_box", "wait 1", "tap " + Safe + "2", "tap " + Safe + "3", "tap " + Safe + "4", "wait 1");
		Assert.Equal("safe_1", SpriteOf(Safe + "4"));
		Assert.True(GameObject.Find(Safe + "1").GetComponent<Button>().enabled);
		Assert.False(Pdc.CheckHasFile(14));
		// Two more on dial 2 and one more on dial 4 give 0, 3, 1, 2, which is the candle's 0312.
		Play("tap " + Safe + "2", "tap " + Safe + "2", "tap " + Safe + "4", "wait 4");
		Assert.Contains("遺体の写真", TextOf("CanvasMainPopup/PopupGetFile/Frame/FileDescription"));
		Assert.Equal(Define.PROGRESS_THIRD_OPEN_SAFE_BOX, Pdc.storyProgress);
		Play("wait 0.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(14));
		Assert.True(Pdc.wakeUp);
		Assert.Equal("玄関の方から目覚ましが鳴っている…", TextOf("Scene2D/MessageDialog/Text"));
		// Once emptied, the safe gives only its empty message.
		Play("wait 3", "tap safe_box", "wait 1");
		Assert.Equal("金庫の中はもう空っぽだ。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the bag: a body falls as it is picked up; searched, hair falls and the cutter is inside; the bag is gone and
	// is not laid out again
	[Fact]
	public void BagScaresTwiceAndHidesTheCutter()
	{
		Play("goto item_6", "tap item_6", "wait 1.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 0.5");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorBody"));
		// The bag is searched from the item menu's detail.
		Play("wait 3", "tap CanvasUI/MenuItem", "wait 1", "tap " + Menu + "ScrollView/Contents/ItemEquipBtn_6", "wait 0.5",
			"tap " + Menu + "Detail/SearchBtn", "wait 2");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorHair"));
		Play("wait 2", "tap CanvasMainPopup/PopupSearchItem/Frame/ItemImage/TouchPoint", "wait 4");
		Assert.Contains("カッター", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_CUTTER));
		Assert.False(Pdc.CheckHasItem(Define.ITEM_BAG));
		// The two scares together cost 10 power.
		Assert.Equal(Define.MAX_POWER - 10, Pdc.power);
		Continue();
		// After a restart the warehouse is built, but the bag is not laid out in it.
		Assert.NotNull(GameObject.Find("House/Warehouse"));
		Assert.Null(GameObject.Find("House/Warehouse/item_6"));
		Assert.Empty(Debug.Exceptions);
	}

	// the taped box in the living room opens only to the cutter, on file 2
	[Fact]
	public void TapedBoxGivesFileTwoToTheCutter()
	{
		Play("goto cardboard_box", "tap cardboard_box", "wait 1");
		Assert.Contains("手では開けられない", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_CUTTER);
		// The 4.5 s wait covers cutting the box open before its popup.
		Play("tap cardboard_box", "wait 4.5");
		Assert.Contains("子供の絵日記２", TextOf("CanvasMainPopup/PopupGetFile/Frame/FileDescription"));
		Play("tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(2));
		Play("tap cardboard_box", "wait 1");
		Assert.Equal("段ボール箱はもう空っぽだ。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the old newspaper in the corridor is file 11: result 4 is reached
	[Fact]
	public void NewspaperReachesResultFour()
	{
		Play("goto file_11", "tap file_11", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(11));
		Assert.True(Pdc.GetResultReachData(4));
		Assert.Empty(Debug.Exceptions);
	}

	// the corridor's sensor turns the frame on the wall upside down
	[Fact]
	public void CorridorFrameTurnsUpsideDown()
	{
		Play("goto sensor_830", "wait 0.5");
		// The frame is turned 180° about z.
		Assert.Equal(Quaternion.Euler(0, 0, 180), GameObject.Find("House/Corridor/picture_frame").transform.localRotation);
		Assert.Equal("壁の絵が、ひとりでに逆さまになった…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("wait 3.5");
		Assert.True(Pdc.GetTerrorEffectData(830));
		Assert.Empty(Debug.Exceptions);
	}
}
