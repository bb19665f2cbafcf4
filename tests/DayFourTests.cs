using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Day 4's pieces as a player types them, from the save that day 3 left.
public class DayFourTests : GameTest
{
	const string Dial = "Scene2D/Scene2DMode401_4/BackGround/Dials/";
	const string Bath = "Room2D/bath_room/BackGround/4/";

	public DayFourTests()
	{
		Walkthrough.Enter(4);
	}

	/// <summary>
	/// Each tap turns one dial. The 0.6 s wait lets it finish before the next tap.
	/// </summary>
	static void Turn(params int[] dials)
	{
		foreach (int d in dials) Play("tap " + Dial + d, "wait 0.6");
	}

	// day 3's items but the bar, its files and the knife and the diary, the bath's door, 20 more points
	[Fact]
	public void TheDayIsPlayedFromItsPagesToDayFive()
	{
		// Day 3's end is read first, to build what day 4's end must hold.
		Walkthrough.Resume(Walkthrough.SaveAtEndOf(3));
		int score = Pdc.CalChoiceScore();
		// The bar is used up on the bath wall, so it is left out.
		List<int> items = Pdc.GetHasItemAll().Keys.Where(i => i != Define.ITEM_BAR).OrderBy(i => i).ToList();
		// Day 4 adds only the bloody knife and diary 3 to the files.
		List<int> files = Pdc.GetHasFileAll().Keys.Concat(new[] { Define.FILE_BLOOD_KNIFE, Define.FILE_DIARY_3 }).OrderBy(i => i).ToList();
		Walkthrough.Resume(Walkthrough.SaveAtEndOf(4));
		Assert.Equal(5, Pdc.daysData);
		Assert.Equal(Define.PROGRESS_FIFTH_START, Pdc.storyProgress);
		// Day 4's answers add 20 points.
		Assert.Equal(score + 20, Pdc.CalChoiceScore());
		Assert.Equal(items, Pdc.GetHasItemAll().Keys.OrderBy(i => i));
		Assert.Equal(files, Pdc.GetHasFileAll().Keys.OrderBy(i => i));
		Assert.True(Pdc.GetUnlockDoorData(61));
	}

	// a wrong setting keeps the drawer shut; the right one unlocks it, then the knife's scare and the woman in the kitchen;
	// the drawer opens on the bloody knife and closes again
	[Fact]
	public void StoveDialsUnlockTheDrawerWithTheKnife()
	{
		TapTargetObjectView drawer = GameObject.Find("House/Kitchen/konro_drawer").GetComponent<TapTargetObjectView>();
		Play("goto konro_drawer", "tap konro_drawer", "wait 1");
		// This setting is wrong, so the drawer stays locked.
		Turn(1, 2, 3, 4);
		Assert.False(drawer._isTmp);
		// These taps come on top of the wrong setting, not from a reset.
		Turn(1, 1, 3);
		Assert.True(drawer._isTmp);
		// The close-up closes itself before the knife's scare.
		Play("wait 3.5");
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode401_4"));
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorKnife"));
		Play("wait 4.5");
		// The knife's scare costs 5 power.
		Assert.Equal(Define.MAX_POWER - 5, Pdc.power);
		Assert.NotNull(GameObject.Find("House/Kitchen/ghost_1").GetComponent<Ghost402View>());
		Assert.True(Pdc.GetTerrorEffectData(402));
		Play("tap konro_drawer", "wait 1");
		Assert.True(drawer.GetComponent<Animator>().GetBool("opened"));
		Play("goto file_16", "tap file_16", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(Define.FILE_BLOOD_KNIFE));
		Play("goto konro_drawer", "tap konro_drawer", "wait 1");
		Assert.False(drawer.GetComponent<Animator>().GetBool("opened"));
		Assert.Empty(Debug.Exceptions);
	}

	// the sink's close-up: the drain's message, a magatama in the cupboard once
	[Fact]
	public void SinkCloseUpHasItsMessageAndOneMagatama()
	{
		int mag = Pdc.GetMagCount();
		Play("goto kitchen_sink", "tap kitchen_sink", "wait 1", "tap Scene2D/Scene2DMode402_4/BackGround/drain", "wait 0.5");
		Assert.Equal("排水口から、生臭いにおいが上がってくる…", TextOf("Scene2D/MessageDialog/Text"));
		// The cupboard is tapped twice, but only the first tap pays. So the count rises by exactly
		// 1.
		Play("tap Scene2D/MessageDialog", "tap Scene2D/Scene2DMode402_4/BackGround/cupboard_402", "wait 1.5",
			"tap Scene2D/Scene2DMode402_4/BackGround/cupboard_402", "wait 1");
		Assert.Equal(mag + 1, Pdc.GetMagCount());
		Assert.Empty(Debug.Exceptions);
	}

	// the straw doll from the shrine; searched, it gives the iron nail and is gone; the shrine is empty then
	[Fact]
	public void StrawDollHidesTheIronNail()
	{
		Play("goto kamidana", "tap kamidana", "wait 1", "tap Scene2D/Scene2DMode702_4/BackGround/Doll", "wait 1.5",
			"tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_STRAW_MAN));
		Play("tap Scene2D/Scene2DMode702_4/CloseButton", "wait 1");
		// Searching uses up the doll. The check two lines down confirms it.
		Walkthrough.Search(Define.ITEM_STRAW_MAN);
		Assert.Contains("鉄釘", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Assert.False(Pdc.CheckHasItem(Define.ITEM_STRAW_MAN));
		Assert.Equal(Define.PROGRESS_FOURTH_GET_ICON_NAIL, Pdc.storyProgress);
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1", "tap kamidana", "wait 1");
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode702_4/BackGround/Doll"));
		Assert.Empty(Debug.Exceptions);
	}

	// the barn's box stays shut to bare hands; the nail opens it on the bath key, and the box is gone
	[Fact]
	public void BarnBoxGivesTheBathKeyToTheNail()
	{
		Play("goto RoomObject_503", "tap RoomObject_503", "wait 1");
		Assert.Contains("鍵穴", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_IRON_NAIL);
		Play("tap RoomObject_503", "wait 4.5", "tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_BATH_KEY));
		// The box keeps the nail.
		Assert.False(Pdc.CheckHasItem(Define.ITEM_IRON_NAIL));
		Assert.Equal(Define.PROGRESS_FOURTH_GET_BATH_KEY, Pdc.storyProgress);
		Assert.Null(GameObject.Find("RoomObject_503"));
		Assert.Empty(Debug.Exceptions);
	}

	// the bath door is locked to all but the bath key, which it keeps; open, it leads into the bath
	[Fact]
	public void BathDoorOpensToTheKeyAndLeadsIntoTheBath()
	{
		Play("goto bath_door", "tap bath_door", "wait 1");
		Assert.Equal("浴室の扉には鍵がかかっている。", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Contains("[sound] play common_18 volume 1", Said);
		Play("tap CanvasMainPopup/MessageDialog", "wait 1");
		Equip(Define.ITEM_BATH_KEY);
		Play("tap bath_door", "wait 4");
		Assert.True(Pdc.GetUnlockDoorData(61));
		Assert.False(Pdc.CheckHasItem(Define.ITEM_BATH_KEY));
		Play("tap bath_door", "wait 1");
		Assert.NotNull(GameObject.Find("Room2D/bath_room"));
		Assert.Empty(Debug.Exceptions);
	}

	// in the bath: the tub's message, a magatama once; the cracked wall gives way to the bar only, on the diary: the alarm rings
	[Fact]
	public void BathWallBreaksToTheBarOnTheDiary()
	{
		// This marks the door unlocked, which skips the key's steps.
		Pdc.SetUnlockDoorData(61);
		int mag = Pdc.GetMagCount();
		Play("goto bath_door", "tap bath_door", "wait 1", "tap " + Bath + "Bathtub", "wait 0.5");
		Assert.Equal("浴槽には、濁った水が溜まっている…", TextOf("Scene2D/MessageDialog/Text"));
		// Tapping the drain twice gives one magatama, as the cupboard did.
		Play("tap Scene2D/MessageDialog", "tap " + Bath + "Drain", "wait 1", "tap " + Bath + "Drain", "wait 1");
		Assert.Equal(mag + 1, Pdc.GetMagCount());
		Play("tap " + Bath + "Break", "wait 0.5");
		Assert.Contains("ひび割れ", TextOf("Scene2D/MessageDialog/Text"));
		CanvasGroup hole = GameObject.Find(Bath + "Break").GetComponent<CanvasGroup>();
		// The hole stays invisible until the bar breaks the wall.
		Assert.Equal(0f, hole.alpha);
		Play("tap Scene2D/MessageDialog");
		Equip(Define.ITEM_BAR);
		Play("tap " + Bath + "Break", "wait 4");
		Assert.Equal(1f, hole.alpha);
		Assert.Equal(Define.PROGRESS_FOURTH_USE_BAR, Pdc.storyProgress);
		Play("tap " + Bath + "Break/Diary", "wait 1.5", "tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(Define.FILE_DIARY_3));
		Assert.Null(GameObject.Find(Bath + "Break/Diary"));
		Assert.True(Pdc.wakeUp);
		Assert.Equal("玄関の方から目覚ましが鳴っている…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.Empty(Debug.Exceptions);
	}

	// the kitchen's shadow shows, its line holds the player, it is gone; the bath's cabinet opens on a face that costs power
	[Fact]
	public void KitchenShadowAndBathCabinetScareOnce()
	{
		// The 2.5 s wait lets the shadow's line appear.
		Play("goto sensor_803", "wait 2.5");
		Assert.Equal("今、食器棚の前に誰かが立っていた…", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Play("wait 3.5");
		Assert.Null(GameObject.Find("House/Kitchen/kitchen_shadow"));
		Assert.True(Pdc.GetTerrorEffectData(803));
		Play("goto sensor_805", "wait 1");
		Assert.True(GameObject.Find("House/Bath/bath_cabinet").GetComponent<Animator>().GetBool("opened"));
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFaceFade"));
		Play("wait 2");
		Assert.Equal(Define.MAX_POWER - 5, Pdc.power);
		Assert.True(Pdc.GetTerrorEffectData(805));
		// The player is released after the scare.
		Assert.False(Pdc.pauseSts);
		Assert.Empty(Debug.Exceptions);
	}

	// the barn's ghost waits; walked into, its face (terror 2) attacks and is tapped away
	[Fact]
	public void BarnGhostsFaceIsTappedAway()
	{
		// The barn's ghost needs about 4 seconds to appear after the sensor.
		Play("goto sensor_1", "wait 4");
		Assert.NotNull(GameObject.Find("House/Warehouse/ghost_1"));
		Play("goto ghost_1", "wait 1");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Walkthrough.TapAway();
		Assert.True(Achieved(9));
		Assert.True(Pdc.GetTerrorEffectData(2));
		Assert.False(Pdc.pauseSts);
		Assert.Empty(Debug.Exceptions);
	}

	// the corridor's ghost waits for the bath's wall to be broken, then comes at the player
	[Fact]
	public void CorridorGhostComesOnceTheWallIsBroken()
	{
		Play("goto sensor_808", "wait 2");
		// Before the wall is broken, the sensor brings nothing.
		Assert.Null(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		// The player steps off the sensor so the next goto enters it again.
		Play("goto kamidana");
		// This sets the wall as broken without playing the bath.
		Mmc.UpdateStoryProgress(Define.PROGRESS_FOURTH_USE_BAR);
		Play("goto sensor_808", "wait 2");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Walkthrough.TapAway();
		Assert.Null(GameObject.Find("CanvasMainPopup/SceneTerrorFace"));
		Assert.True(Pdc.GetTerrorEffectData(808));
		Assert.Empty(Debug.Exceptions);
	}
}
