using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 1's jobs as a player types them: the locked door, the 2D close-ups and the cabinet puzzle,
// the scare it starts, the desk lamp's event, the alarm clock and the end of the day, game over.
public class DayOneTests : GameTest
{
	public DayOneTests()
	{
		// Every fact starts from a new game inside the house.
		StartTests.IntoTheHouse();
	}

	[Fact]
	public void LockedDoorOpensOnlyWithTheKey()
	{
		Play("goto kids_room_door_1", "tap kids_room_door_1", "wait 1");
		// Without the key, the tap leaves door 11 locked.
		Assert.False(Pdc.GetUnlockDoorData(11));
		// The wait lets the locked message go before the key is equipped.
		Play("wait 3");
		Equip(Define.ITEM_CHILD_KEY);
		Play("tap kids_room_door_1", "wait 1");
		Assert.Equal("鍵があいた", TextOf("CanvasMainPopup/MessageDialog/Text"));
		Assert.True(Pdc.GetUnlockDoorData(11));
		Assert.False(Pdc.CheckHasItem(Define.ITEM_CHILD_KEY));
		Assert.Empty(Debug.Exceptions);
	}

	// the cabinet's toggles set to 1-3-2-1 open it; the scare that follows costs 10 power and leaves a ghost at the
	// kids room's door, ajar: met, its face attacks (result 1, achievement 4)
	[Fact]
	public void CabinetPuzzleOpensAndStartsTheScare()
	{
		// Three of the four toggles are set. Progress must not move yet.
		Play("goto chest_drawer", "tap chest_drawer", "wait 1",
			"tap Scene2D/Scene2DMode102_1/BackGround/Line_1/Toggle1", "tap Scene2D/Scene2DMode102_1/BackGround/Line_2/Toggle3",
			"tap Scene2D/Scene2DMode102_1/BackGround/Line_3/Toggle2", "wait 1");
		Assert.Equal(Define.PROGRESS_FIRST_BEGIN_END, Pdc.storyProgress);
		// The fourth toggle completes 1-3-2-1.
		Play("tap Scene2D/Scene2DMode102_1/BackGround/Line_4/Toggle1", "wait 1", "tap Scene2D/MessageDialog", "wait 3");
		Assert.Equal(Define.PROGRESS_FIRST_OPENED_DRAWER, Pdc.storyProgress);
		Play("tap CanvasMainPopup/MessageDialog", "wait 5");
		// The scare takes 10 power, leaving 90.
		Assert.Equal(90f, Pdc.power);
		Assert.NotNull(GameObject.Find("CanvasMainPopup/PopupTutorialDamage"));
		Animator door = GameObject.Find("House/KidsRoom/kids_room_door_1").GetComponent<Animator>();
		// At 1 the door is ajar; meeting the ghost moves it to 3.
		Assert.Equal(1, door.GetInteger("littleOpenSts"));
		Play("tap CanvasMainPopup/PopupTutorialDamage/Frame/CloseButton", "wait 1", "goto ghost_1", "wait 1");
		Walkthrough.TapAway();
		Assert.True(Pdc.GetResultReachData(1));
		Assert.True(Achieved(4));
		Assert.Equal(3, door.GetInteger("littleOpenSts"));
		Play("goto chest_drawer", "tap chest_drawer", "wait 2", "goto item_2", "tap item_2", "wait 2");
		Assert.Contains("クマのぬいぐるみ", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Assert.Empty(Debug.Exceptions);
	}

	// on the way to the first item the menu tutorial, in front of the cabinet the hint tutorial: each once, recorded
	[Fact]
	public void MenuAndHintTutorialsShowOnceOnTheWay()
	{
		Play("goto item_1", "wait 1");
		Assert.True(Shown("CanvasMainPopup/PopupTutorialMenu"));
		// Showing a tutorial records it: 10 for the menu, 8 for the hint.
		Assert.True(Pdc.GetTutorialData(10));
		Play("tap CanvasMainPopup/PopupTutorialMenu/Frame/CloseButton", "wait 1", "goto chest_drawer", "wait 1");
		Assert.False(Shown("CanvasMainPopup/PopupTutorialMenu"));
		Assert.True(Shown("CanvasMainPopup/PopupTutorialHint"));
		Assert.True(Pdc.GetTutorialData(8));
		// Both places are visited again, and neither tutorial returns.
		Play("tap CanvasMainPopup/PopupTutorialHint/Frame/CloseButton", "wait 1", "goto item_1", "wait 1", "goto chest_drawer", "wait 1");
		Assert.False(Shown("CanvasMainPopup/PopupTutorialMenu"));
		Assert.False(Shown("CanvasMainPopup/PopupTutorialHint"));
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void ClosetTapTargetsShowAMessageAndGiveMagatama()
	{
		Play("goto goto_2d_kids_room_oshiire", "tap goto_2d_kids_room_oshiire", "wait 1", "tap Scene2D/Scene2DMode101_1/BackGround/futon", "wait 1");
		// Any message passes; only its presence is tested.
		Assert.NotEqual("", TextOf("Scene2D/MessageDialog/Text"));
		Play("tap Scene2D/MessageDialog", "wait 3", "tap Scene2D/Scene2DMode101_1/BackGround/magatama_101", "wait 2");
		// A new game starts with no magatama, so this one brings the count to 1.
		Assert.Equal(1, Pdc.GetMagCount());
		Play("tap Scene2D/Scene2DMode101_1/CloseButton", "wait 1");
		Assert.Null(GameObject.Find("Scene2D/Scene2DMode101_1"));
		Assert.Empty(Debug.Exceptions);
	}

	// the lamp with the extension cord gives file 10; the alarm rings; bed; the day's two questions; day 2
	[Fact]
	public void LampEventRingsTheAlarmAndTheDayEndsWithItsQuestions()
	{
		// The extension cord is equipped, since the lamp's event needs it.
		Equip(Define.ITEM_EXTENSION_CODE);
		Play("goto desk_lamp", "tap desk_lamp", "wait 2", "tap CanvasMainPopup/MessageDialog", "wait 3", "tap CanvasMainPopup/MessageDialog", "wait 3",
			"tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 3", "tap CanvasMainPopup/MessageDialog", "wait 3",
			"tap CanvasMainPopup/PopupTutorialWakeUp/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(10));
		Assert.True(Pdc.wakeUp);

		Play("goto RoomObject_101", "tap RoomObject_101", "wait 1", "tap CanvasMainPopup/PopupConfirmWakeUp/Frame/Yes", "wait 2",
			"tap CanvasMainPopup/SceneEndOfDay/Frame", "wait 2", "tap CanvasMainPopup/SceneEndOfDay/Frame", "wait 2",
			"tap CanvasMainPopup/SceneDaysChoice/AnswerGroup/Answer2", "wait 0.2", "tap CanvasMainPopup/SceneDaysChoice/CommitButton", "wait 2",
			"tap CanvasMainPopup/SceneEndOfDay/Frame", "wait 2",
			"tap CanvasMainPopup/SceneDaysChoice/AnswerGroup/Answer1", "wait 0.2", "tap CanvasMainPopup/SceneDaysChoice/CommitButton", "wait 4");
		// Answer 2, then Answer 1, gives 10 points for day 1.
		Assert.Equal(10, Pdc.CalChoiceScore());
		Assert.Equal(2, Pdc.daysData);
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneRealPart"));
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void GameOverWithoutMagatamaGoesBackToTheTitle()
	{
		Play("tap CanvasUI/Debug/Panel/Frame/GameOver", "wait 1", "tap CanvasMainPopup/SceneGameOver/Frame/Continue", "wait 1");
		// With no magatama, the paid continue is disabled.
		Assert.False(GameObject.Find("CanvasMainPopup/PopupContinueMagatama/Frame/Yes").GetComponent<Button>().interactable);
		Play("tap CanvasMainPopup/PopupContinueMagatama/Frame/No", "wait 1", "tap CanvasMainPopup/SceneGameOver/Frame/BackTitle", "wait 1",
			"tap CanvasMainPopup/PopupConfirmBackTitle/Frame/Yes", "wait 4");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTitle"));
		Assert.Empty(Debug.Exceptions);
	}

	// the ending that the answers' score gives (none: the bad one), then its result, then the title
	[Fact]
	public void EndingByScoreThenItsResultThenTheTitle()
	{
		Play("tap CanvasUI/Debug/Panel/Frame/Ending", "wait 3");
		// A score of 0 from no answers gives the bad ending, whose sprite is ending_04.
		Assert.Equal("ending_04", GameObject.Find("CanvasMainPopup/SceneEnding/Frame").GetComponent<Image>().sprite.name);
		// The 10-second wait covers the ending's run before its result shows.
		Play("tap CanvasMainPopup/SceneEnding/Frame", "wait 10");
		Assert.StartsWith("ED.3", TextOf("CanvasMainPopup/SceneEndingResult/Frame/Title"));
		Play("tap CanvasMainPopup/SceneEndingResult/Frame/BackTitle", "wait 1", "tap CanvasMainPopup/PopupConfirmBackTitle/Frame/Yes", "wait 3");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTitle"));
		Assert.Empty(Debug.Exceptions);
	}
}
