/*
 * Tests day one in the house the way a player would play it, starting from StartTests.IntoTheHouse
 * on the fresh save, empty world and cleared exception list that GameTest's constructor sets up.
 * Each test drives the game through Play's host commands (goto, tap on a scene path, wait in
 * seconds), then checks both the scene, through GameObject.Find on popup paths, and the player's
 * data, through Pdc. Some tests skip the player's steps by calling MainManageController or setting
 * Pdc directly, so they start at the step under test. Most end by asserting that no exception was
 * seen.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 1 in the house, typed as a player types it: pickups, the item menu, the magatama menu, hints.
public class HouseTests : GameTest
{
	public HouseTests()
	{
		// Base constructors run first, so the house is entered on the save file that GameTest just
		// gave this test.
		StartTests.IntoTheHouse();
	}

	[Fact]
	public void ItemIsPickedUpAndEquippedFromTheItemMenu()
	{
		// The wait lets the get-item popup open before TextOf looks it up, since TextOf fails on a
		// path that isn't found.
		Play("goto item_1", "tap item_1", "wait 1.5");
		Assert.Contains("子供部屋の鍵", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_CHILD_KEY));
		// Once it is picked up, the pickup leaves the scene, so a lookup by its bare name returns
		// null.
		Assert.Null(GameObject.Find("item_1"));

		// Choosing the slot in the item menu and pressing Equip is the player's way to equip;
		// GameTest's Equip gets the same result directly.
		Play("tap CanvasUI/MenuItem", "wait 1", "tap CanvasMainPopup/PopupMenuItem/Frame/ScrollView/Contents/ItemEquipBtn_1", "wait 0.5",
			"tap CanvasMainPopup/PopupMenuItem/Frame/Detail/EquipBtn", "wait 0.5", "tap CanvasMainPopup/PopupMenuItem/Frame/CloseButton", "wait 1");
		Assert.Equal(Define.ITEM_CHILD_KEY, Pdc.GetEquipHasItem().itemId);
		// The HUD's equipped-item image takes the item's sprite, which is named after the item.
		Assert.Equal("item_1", GameObject.Find("CanvasUI/EquipItem").GetComponent<Image>().sprite.name);
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void FileIsPickedUp()
	{
		Play("goto file_7", "tap file_7", "wait 1.5");
		Assert.Contains("家族写真", TextOf("CanvasMainPopup/PopupGetFile/Frame/FileDescription"));
		Play("tap CanvasMainPopup/PopupGetFile/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasFile(7));
		Assert.NotNull(GameObject.Find("CanvasMainPopup/PopupTutorialArchive"));
	}

	// the bear doll hides the extension cord: searching it in the item menu finds it
	[Fact]
	public void SearchingAnItemFindsWhatItHides()
	{
		// The doll is granted directly rather than found, so the test begins at the search in the
		// item menu.
		GameObject.Find("MainManageController").GetComponent<MainManageController>().GetItem(Define.ITEM_BEARS_DOLL);
		Play("tap CanvasUI/MenuItem", "wait 1", "tap CanvasMainPopup/PopupMenuItem/Frame/ScrollView/Contents/ItemEquipBtn_2", "wait 0.5",
			"tap CanvasMainPopup/PopupMenuItem/Frame/Detail/SearchBtn", "wait 2", "tap CanvasMainPopup/PopupSearchItem/Frame/ItemImage/TouchPoint", "wait 3.5");
		Assert.Contains("延長コード", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Assert.True(Pdc.CheckHasItem(Define.ITEM_EXTENSION_CODE));
		Assert.Equal(Define.PROGRESS_FIRST_GET_EXTENSON_CODE, Pdc.storyProgress);
		Assert.Empty(Debug.Exceptions);
	}

	// a magatama picked up, one granted by a watched video, both spent on power; then the video's wait
	[Fact]
	public void MagatamaFromPickupAndVideoRecoverPower()
	{
		// Five taps on the debug damage button lower power, so the recovery below has something to
		// restore.
		for (int i = 0; i < 5; i++) Play("tap CanvasUI/Debug/Panel/Frame/HpDamage");
		Play("goto magatama_entrance", "tap magatama_entrance", "wait 1.5");
		Assert.Equal(1, Pdc.GetMagCount());
		Play("tap CanvasUI/MenuMagatama", "wait 1", "tap CanvasMainPopup/PopupMenuMagatama/Frame/MovieBtn", "wait 1");
		// Watching the video adds one magatama to the one picked up, so the count and the HUD
		// counter both go from 1 to 2.
		Assert.Equal(2, Pdc.GetMagCount());
		Assert.Equal("2", TextOf("CanvasUI/MenuMagatama/MagCount"));

		Play("tap CanvasUI/MenuMagatama", "wait 1");
		// Just after a video, the movie button is no longer interactable.
		Assert.False(GameObject.Find("CanvasMainPopup/PopupMenuMagatama/Frame/MovieBtn").GetComponent<Button>().interactable);
		Play("tap CanvasMainPopup/PopupMenuMagatama/Frame/RecoveryBtn", "wait 1", "tap CanvasMainPopup/PopupPowerMagatama/Frame/Yes", "wait 1");
		// Recovery spends both magatama and brings power back to MAX_POWER.
		Assert.Equal(Define.MAX_POWER, Pdc.power);
		Assert.Equal(0, Pdc.GetMagCount());

		// Six hundred seconds of game time are enough for the movie button to become interactable
		// again.
		Play("wait 600", "tap CanvasUI/MenuMagatama", "wait 1");
		Assert.True(GameObject.Find("CanvasMainPopup/PopupMenuMagatama/Frame/MovieBtn").GetComponent<Button>().interactable);
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void HintIsUnlockedForMagatamaAndRead()
	{
		Play("goto magatama_entrance", "tap magatama_entrance", "wait 1.5", "tap CanvasUI/MenuMagatama", "wait 1",
			"tap CanvasMainPopup/PopupMenuMagatama/Frame/HintBtn", "wait 1", "tap CanvasMainPopup/PopupHintList/Frame/ScrollView/Contents/HintContents_1", "wait 1",
			"tap CanvasMainPopup/PopupHintConfirm/Frame/Yes", "wait 1");
		Assert.NotEqual("", TextOf("CanvasMainPopup/PopupHintDetail/Frame/HintText"));
		// The hint costs the only magatama held, which leaves 0.
		Assert.Equal(0, Pdc.GetMagCount());
		Play("tap CanvasMainPopup/PopupHintDetail/Frame/CloseButton", "wait 1", "tap CanvasMainPopup/PopupHintList/Frame/ScrollView/Contents/HintContents_2", "wait 1");
		// With no magatama left, the confirm popup for the second hint shows its notice line.
		Assert.True(GameObject.Find("CanvasMainPopup/PopupHintConfirm/Frame/NoticeTxt").activeSelf);
		Assert.Empty(Debug.Exceptions);
	}

	// the cursed doll hides by itself and comes back elsewhere; a tap stops it for good
	[Fact]
	public void DollComesBackUntilTapped()
	{
		GameObject doll = GameObject.Find("JapanDoll");
		Play("wait 5");
		// Unity's overloaded == makes a destroyed object compare equal to null, which Assert.Null
		// would not see; the doll first found is gone.
		Assert.True(doll == null);
		// A new JapanDoll is found, the one that came back elsewhere.
		Assert.NotNull(GameObject.Find("JapanDoll"));

		Play("goto JapanDoll", "tap JapanDoll", "wait 5");
		Assert.Null(GameObject.Find("JapanDoll"));
		Assert.Contains(17, Pdc.GetResultReachDataList());
		Assert.Empty(Debug.Exceptions);
	}

	/// <summary>
	/// Shared path prefix for the purchase popup's parts.
	/// </summary>
	const string Shop = "CanvasMainPopup/PopupPurchase/Frame/";

	// the first buy makes the account on the server; the store answers unpaid; a paid answer (the test's own) credits
	[Fact]
	public void ShopCreatesTheAccountAndTheStoreAnswersUnpaid()
	{
		Play("tap CanvasUI/MenuMagatama", "wait 1", "tap CanvasMainPopup/PopupMenuMagatama/Frame/PurchaseBtn", "wait 1");
		Assert.Equal("¥600", TextOf(Shop + "ScrollView/Contents/PurchaseMagatama_55/Price"));
		Play("tap " + Shop + "ScrollView/Contents/PurchaseMagatama_55", "wait 1");
		// The first tap creates the account, so userId becomes positive.
		Assert.True(Pdc.userId > 0);
		Play("tap " + Shop + "ScrollView/Contents/PurchaseMagatama_55", "wait 1");
		// The second tap reaches the store, which answers unpaid: no magatama and no success
		// popup.
		Assert.Equal(0, Pdc.GetMagCount());
		Assert.Null(GameObject.Find("CanvasMainPopup/PopupIAPSuccess"));

		// Only the next purchase is answered as paid; it credits 55 paid magatama, which the popup
		// shows in full-width digits.
		AndroidInAppPurchaseManager.PayForNextPurchase();
		Play("tap " + Shop + "ScrollView/Contents/PurchaseMagatama_55", "wait 1");
		Assert.Equal(55, Pdc.GetMagCount(Define.MAG_TYPE_PAY));
		Assert.Equal("５５", TextOf("CanvasMainPopup/PopupIAPSuccess/Frame/Count"));
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void MapShowsThePlayerAndTheDaysMarks()
	{
		Play("tap CanvasUI/MenuMap", "wait 1");
		Assert.NotNull(GameObject.Find("CanvasMainPopup/PopupMenuMap/Frame/MapPlayerSymbol"));
		Assert.NotNull(GameObject.Find("CanvasMainPopup/PopupMenuMap/Frame/ActiveBatsu/Day1"));
		// On day 1, only the Day1 mark is shown.
		Assert.Null(GameObject.Find("CanvasMainPopup/PopupMenuMap/Frame/ActiveBatsu/Day2"));
		Play("tap CanvasMainPopup/PopupMenuMap/Frame/CloseButton", "wait 1");
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void ArchiveListsOwnedFilesAndReadsThem()
	{
		GameObject.Find("MainManageController").GetComponent<MainManageController>().GetFile(7);
		Play("tap CanvasUI/MenuArchive", "wait 1");
		// A file that is not held, such as 10, has a button that can't be pressed.
		Assert.False(GameObject.Find("CanvasMainPopup/PopupMenuArchive/Frame/ScrollView/Contents/ArchiveBtn_10").GetComponent<Button>().interactable);
		Play("tap CanvasMainPopup/PopupMenuArchive/Frame/ScrollView/Contents/ArchiveBtn_7", "wait 1");
		Assert.Equal("家族写真", TextOf("CanvasMainPopup/PopupDetailArchive/Frame/Title"));
		Play("tap CanvasMainPopup/PopupDetailArchive/Frame/CloseButton", "wait 1");
		// Reading a file in the archive marks it as opened.
		Assert.True(Pdc.GetHasFile(7).opened);
		Assert.Empty(Debug.Exceptions);
	}

	[Fact]
	public void HistoryShowsThePastDaysAnswers()
	{
		Pdc.SetChoiceData(1, new ClassChoiceMsg { firstChoice = 2, firstScore = 10, secondChoice = 2, secondScore = 10 });
		// Setting daysData to 2 makes day 1 a past day, so its answers (choice 2 for both
		// questions) are listed as A1 and A2.
		Pdc.daysData = 2;
		Play("tap CanvasUI/MenuHistory", "wait 1");
		Assert.Equal("延長コード", TextOf("CanvasMainPopup/PopupMenuHistory/Frame/Detail/ScrollView/Contents/RecordDaysContents_1/A1"));
		Assert.Equal("４人", TextOf("CanvasMainPopup/PopupMenuHistory/Frame/Detail/ScrollView/Contents/RecordDaysContents_1/A2"));
		Assert.Empty(Debug.Exceptions);
	}

	// the debug panel slides in, moves the player and shows the scares, which go by themselves
	[Fact]
	public void DebugPanelMovesThePlayerAndShowsScares()
	{
		Play("tap CanvasUI/Debug/Panel/Arrow", "wait 1.5");
		// A y of 0 means the panel has slid fully in.
		Assert.Equal(0f, GameObject.Find("CanvasUI/Debug/Panel").transform.localPosition.y);
		Play("tap CanvasUI/Debug/Panel/Frame/MoveKidsRoom");
		// The move button places the player within 5 units of the kids room door.
		Assert.True(Vector3.Distance(GameObject.FindWithTag("Player").transform.position, GameObject.Find("kids_room_door_1").transform.position) < 5f);
		// Each scare appears within a second and is gone 1.5 seconds later without any tap.
		foreach (string scare in new[] { "Shadow", "BlinkLight", "Blood" }) {
			Play("tap CanvasUI/Debug/Panel/Frame/Terror" + scare, "wait 1");
			Assert.NotNull(GameObject.Find("CanvasMainPopup/SceneTerror" + scare));
			Play("wait 1.5");
			Assert.Null(GameObject.Find("CanvasMainPopup/SceneTerror" + scare));
		}
		Assert.Empty(Debug.Exceptions);
	}
}
