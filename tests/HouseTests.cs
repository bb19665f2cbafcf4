using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Day 1 in the house, typed as a player types it: pickups, the item menu, the magatama menu, hints.
[Collection("Engine")]
public class HouseTests
{
	public HouseTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json"));
		Debug.Exceptions.Clear();
		StartTests.IntoTheHouse();
	}

	static void Play(params string[] lines) { StartTests.Play(lines); }
	static string TextOf(string path) { return GameObject.Find(path).GetComponent<Text>().text; }
	static PlayerDataController Pdc { get { return PlayerDataController.GetInstance(); } }

	[Fact]
	public void ItemIsPickedUpAndEquippedFromTheItemMenu()
	{
		Play("goto item_1", "tap item_1", "wait 1.5");
		Assert.Contains("子供部屋の鍵", TextOf("CanvasMainPopup/PopupGetItem/Frame/ItemDescription"));
		Play("tap CanvasMainPopup/PopupGetItem/Frame/CloseButton", "wait 1");
		Assert.True(Pdc.CheckHasItem(Define.ITEM_CHILD_KEY));
		Assert.Null(GameObject.Find("item_1"));

		Play("tap CanvasUI/MenuItem", "wait 1", "tap CanvasMainPopup/PopupMenuItem/Frame/ScrollView/Contents/ItemEquipBtn_1", "wait 0.5",
			"tap CanvasMainPopup/PopupMenuItem/Frame/Detail/EquipBtn", "wait 0.5", "tap CanvasMainPopup/PopupMenuItem/Frame/CloseButton", "wait 1");
		Assert.Equal(Define.ITEM_CHILD_KEY, Pdc.GetEquipHasItem().itemId);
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
		for (int i = 0; i < 5; i++) Play("tap CanvasUI/Debug/Panel/Frame/HpDamage");
		Play("goto magatama_entrance", "tap magatama_entrance", "wait 1.5");
		Assert.Equal(1, Pdc.GetMagCount());
		Play("tap CanvasUI/MenuMagatama", "wait 1", "tap CanvasMainPopup/PopupMenuMagatama/Frame/MovieBtn", "wait 1");
		Assert.Equal(2, Pdc.GetMagCount());
		Assert.Equal("2", TextOf("CanvasUI/MenuMagatama/MagCount"));

		Play("tap CanvasUI/MenuMagatama", "wait 1");
		Assert.False(GameObject.Find("CanvasMainPopup/PopupMenuMagatama/Frame/MovieBtn").GetComponent<Button>().interactable);
		Play("tap CanvasMainPopup/PopupMenuMagatama/Frame/RecoveryBtn", "wait 1", "tap CanvasMainPopup/PopupPowerMagatama/Frame/Yes", "wait 1");
		Assert.Equal(Define.MAX_POWER, Pdc.power);
		Assert.Equal(0, Pdc.GetMagCount());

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
		Assert.Equal(0, Pdc.GetMagCount());
		Play("tap CanvasMainPopup/PopupHintDetail/Frame/CloseButton", "wait 1", "tap CanvasMainPopup/PopupHintList/Frame/ScrollView/Contents/HintContents_2", "wait 1");
		Assert.True(GameObject.Find("CanvasMainPopup/PopupHintConfirm/Frame/NoticeTxt").activeSelf);
		Assert.Empty(Debug.Exceptions);
	}
}
