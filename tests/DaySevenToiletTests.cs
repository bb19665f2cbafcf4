using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 7's toilet as a player types it, from the save that day 6 left: its file, the bowl's lid, the tank's lever.
public class DaySevenToiletTests : GameTest
{
	/// <summary>
	/// These are the day 7 toilet room's children and the bowl's and tank's own scenes.
	/// </summary>
	const string Toilet = "Room2D/toilet/BackGround/7/", Bowl = "Scene2D/Scene2DMode707_7/BackGround/", Tank = "Scene2D/Scene2DMode709_7/BackGround/";

	public DaySevenToiletTests()
	{
		Walkthrough.Enter(7);
	}

	static void EnterToilet()
	{
		Play("goto goto_2d_toilet", "tap goto_2d_toilet", "wait 2");
	}

	// the day's toilet (toilet_07) gives file 21 from its TouchFile, which is gone then and when the player comes back
	[Fact]
	public void TouchFileGivesFileTwentyOneOnce()
	{
		EnterToilet();
		Assert.Equal("toilet_07", GameObject.Find("Room2D/toilet/BackGround").GetComponent<Image>().sprite.name);
		Play("tap " + Toilet + "TouchFile", "wait 1.5");
		// The TouchFile is removed as soon as it is tapped, before its popup is closed.
		Assert.Null(GameObject.Find(Toilet + "TouchFile"));
		Play("tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(Define.FILE_ENVELOPE));
		Play("tap Room2D/toilet/CloseButton", "wait 1");
		EnterToilet();
		Assert.NotNull(GameObject.Find(Toilet + "Bowl"));
		Assert.Null(GameObject.Find(Toilet + "TouchFile"));
		Assert.Empty(Debug.Exceptions);
	}

	// the bowl's lid: five taps show no weapon; the next opening shows it, with terror 701 (blood) and achievement 12, once
	[Fact]
	public void BowlLidShowsTheWeaponAfterFiveTaps()
	{
		EnterToilet();
		Play("tap " + Toilet + "Bowl", "wait 1");
		float power = Pdc.power;
		// The shown lid is the one tapped. Taps 1, 3 and 5 hit the closed lid and open it, so this
		// ends on the third opening.
		for (int i = 1; i <= 5; i++) Play("tap " + Bowl + (i % 2 == 1 ? "CloseLid" : "OpenLid"), "wait 0.3");
		Assert.NotNull(GameObject.Find(Bowl + "OpenLid"));
		Assert.Null(GameObject.Find(Bowl + "OpenLid/Weapon"));
		// The lid is shut and opened once more, the fourth opening, and the weapon shows.
		Play("tap " + Bowl + "OpenLid", "wait 0.3", "tap " + Bowl + "CloseLid", "wait 0.3");
		Assert.NotNull(GameObject.Find(Bowl + "OpenLid/Weapon"));
		Assert.True(Achieved(12));
		Play("wait 2");
		Assert.True(Pdc.GetTerrorEffectData(701));
		Assert.Equal(power - 5, Pdc.power);
		Assert.False(Pdc.pauseSts);
		Play("tap " + Bowl + "OpenLid/Weapon", "wait 0.3");
		Assert.Contains("錆びた鉈", TextOf("Scene2D/MessageDialog/Text"));
		// Opening the lid again keeps the weapon, and no more power is taken.
		Play("tap " + Bowl + "OpenLid", "wait 0.3", "tap " + Bowl + "CloseLid", "wait 2");
		Assert.NotNull(GameObject.Find(Bowl + "OpenLid/Weapon"));
		Assert.Equal(power - 5, Pdc.power);
		// The trailing space keeps lines for longer numbers, such as achievement_120, from
		// matching.
		Assert.Single(Said.FindAll(s => s.Contains("achievement_12 ")));
		Assert.Empty(Debug.Exceptions);
	}

	// the tank: the lever does not move with the lid open; two flushes leave the bottom dirty, the third shows the number
	[Fact]
	public void TankShowsTheNumberAfterThreeFlushes()
	{
		EnterToilet();
		// Tapping the shut lid opens it. With the number not yet shown, the bottom's TapPoint
		// reads as dirty.
		Play("tap " + Toilet + "Tank", "wait 1", "tap " + Tank + "CloseLid", "wait 0.3", "tap " + Tank + "OpenLid/TapPoint", "wait 0.3");
		Assert.Contains("水垢で読めない", TextOf("Scene2D/MessageDialog/Text"));
		Play("tap " + Tank + "Lever", "wait 0.3");
		Assert.Equal("ふたが開いたままでは、レバーが引けない。", TextOf("Scene2D/MessageDialog/Text"));
		// Tapping the open lid shuts it, and only then does the lever flush. This is flush one.
		Play("tap " + Tank + "OpenLid", "tap " + Tank + "Lever", "wait 0.3");
		Assert.Equal("ジャーッ…タンクの水が流れた。", TextOf("Scene2D/MessageDialog/Text"));
		// After flush two, the opened lid still shows the TapPoint and no number.
		Play("tap " + Tank + "Lever", "wait 0.3", "tap " + Tank + "CloseLid", "wait 0.3");
		Assert.NotNull(GameObject.Find(Tank + "OpenLid/TapPoint"));
		Assert.Null(GameObject.Find(Tank + "OpenLid/Number"));
		// Flush three swaps the TapPoint for the number.
		Play("tap " + Tank + "OpenLid", "tap " + Tank + "Lever", "wait 0.3", "tap " + Tank + "CloseLid", "wait 0.3");
		Assert.NotNull(GameObject.Find(Tank + "OpenLid/Number"));
		Assert.Null(GameObject.Find(Tank + "OpenLid/TapPoint"));
		Assert.Empty(Debug.Exceptions);
	}
}
