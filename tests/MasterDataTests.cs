using UnityEngine;
using Xunit;

// The master-data lookups, on the real sheets (Resources/ExcelData).
public class MasterDataTests : GameTest
{
	// the terror sequencer stops on the null past the last order; event lists are never null
	[Fact]
	public void TerrorEventEndsPastItsLastOrder()
	{
		ExcelDataController edc = ExcelDataController.GetInstance();
		int count = edc.GetTerrorEventCount(101);
		// The last order is the count itself; the order after it is null, and that null is where
		// the sequencer stops.
		Assert.Equal("ghost", edc.GetTerrorEventByEventId(101, count).action);
		Assert.Null(edc.GetTerrorEventByEventId(101, count + 1));
		// With nothing under an id, the list comes back empty, not null.
		Assert.Empty(edc.GetEventListByEventId(101, 9));
	}

	// the bear doll's searched image appears once the story has reached the extension code
	[Fact]
	public void ItemExtensionFollowsStoryProgress()
	{
		// The lookup reads story progress from this controller: before the extension-code step it
		// finds nothing.
		PlayerDataController pdc = new GameObject("PlayerDataController").AddComponent<PlayerDataController>();
		pdc.storyProgress = Define.PROGRESS_FIRST_OPENED_DRAWER;
		Assert.Null(ExcelDataController.GetInstance().GetItemExtensionByItemId(Define.ITEM_BEARS_DOLL));
		pdc.storyProgress = Define.PROGRESS_FIRST_GET_EXTENSON_CODE;
		Assert.Equal("item_2_ex", ExcelDataController.GetInstance().GetItemExtensionByItemId(Define.ITEM_BEARS_DOLL).resourceName);
	}
}
