/*
 * Lists the hints for the current day in a scroll view. InitDisp clears the old rows, builds one
 * row per hint through the factory, and marks each row as solved or shows its cost; the confirm
 * and detail popups call it again to refresh the list. ClickHintBtn opens the detail for an
 * unlocked hint and the confirmation for a locked one. On close, the popup behind this one has its
 * magatama count redrawn.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using System.Net.NetworkInformation;
using ExcelGameData;

/// <summary>
/// ヒントリストのポップアップビュー
/// </summary>
public class PopupHintListView : PopupMenuBaseView {

	/// <summary>
	/// Loaded once in Awake; each row picks its status icon from it by sprite name.
	/// </summary>
	private Sprite[]			_mainUILowSprites;

	[SerializeField] GameObject		_behindPopup;			// 後ろのポップアップオブジェクト
	[SerializeField] GameObject		_scrollContents;		// ヒント表示部分のオブジェクト

	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake () {
		base.Awake();

		_mainUILowSprites	= Resources.LoadAll<Sprite>("Atlas/MainUILowAtlas");
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start () {
		base.Start();
	}

	/// <summary>
	/// Inits the disp.
	/// </summary>
	/// <param name="obj">Object.</param>
	public void InitDisp( GameObject obj ) {

		// 後ろのポップアップ設定
		if ( null != obj ) _behindPopup = obj;

		// Contentsエリア内クリア
		foreach( Transform child in _scrollContents.transform ) {
			// Destroy takes effect at the end of the frame, so the old rows still exist while the
			// new ones are added in this call.
			Destroy( child.gameObject );
		}

		int days = PlayerDataController.GetInstance().daysData;
		var hint_list = ExcelDataController.GetInstance().GetHintListByDays( days );
		foreach( var hInfo in hint_list ) {
			// A null from the factory stops the loop, so that hint and every later hint in the
			// list are not shown.
			var hintContents = _mmc.GetPopupFactory().CreateHintContents( hInfo.hintId );

			// 登録されていない場合
			if( null == hintContents ) break;

			hintContents.transform.SetParent( _scrollContents.transform, false );
			hintContents.transform.localPosition = new Vector3( 0, 0, 0 );

			hintContents.GetComponent<HintContentsView>().InitDisp( hInfo.hintId, gameObject );

			hintContents.transform.FindChild("HintTitle").gameObject.GetComponent<Text>().text = hInfo.title;

			// Unlocked rows show the resolution icon and 済; locked rows show the thinking icon and
			// the cost after ×, converted by Common.ConvertToFullWidth.
			if( PlayerDataController.GetInstance().GetHintUnlockData( hInfo.hintId ) ) {

				hintContents.transform.FindChild("Status").gameObject.GetComponent<Image>().sprite = Array.Find(_mainUILowSprites, sprite => sprite.name.Equals("magatama_hint_resolution"));
				hintContents.transform.FindChild("MagCnt").gameObject.GetComponent<Text>().text = " 済";

			}
			else {

				hintContents.transform.FindChild("Status").gameObject.GetComponent<Image>().sprite = Array.Find(_mainUILowSprites, sprite => sprite.name.Equals("magatama_hint_thinking"));
				hintContents.transform.FindChild("MagCnt").gameObject.GetComponent<Text>().text = "×" + Common.ConvertToFullWidth(hInfo.mag.ToString());

			}

		}

	}

	public void ClickHintBtn( int hId ) {

		// 解放済の場合
		if( PlayerDataController.GetInstance().GetHintUnlockData( hId ) ) {
			_uiView.ClickHintDetail( hId, gameObject );
		}

		// 未解放の場合
		else {
			_uiView.ClickHintConfirm( hId, gameObject );
		}
	}

	/// <summary>
	/// Fs the close popup animation.
	/// </summary>
	public override void FinishedClosePopupAnimation () {

		base.FinishedClosePopupAnimation ();

		// The behind popup must carry a PopupMenuMagatamaView; when it is null the refresh is
		// skipped, and InitDisp(null) never clears it.
		if( null!= _behindPopup )	_behindPopup.GetComponent<PopupMenuMagatamaView>().DispMagCount();

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27");
	}

}
