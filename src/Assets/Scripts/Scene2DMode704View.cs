/*
 * Drives a 2D close-up scene with an open/closed door pair, a rope and a key object, and a
 * scripted event sequence. The key and rope are shown or hidden from saved player data. Taps go to
 * TouchObject, which looks up the tap row for scene 704 and the current day. The row either shows
 * a message, or stores the event id and calls StartEvent. StartEvent fetches the event list for
 * that id and the variant chosen by CheckEventType, then runs the row at position _nowOrder;
 * NextEvent advances _nowOrder and re-enters StartEvent, and FinishThisEvent resets it to 1. The
 * list is refetched on every step, so the variant can change partway through once the rope is
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Scene2DMode704View : Scene2DModeView {

	[SerializeField]
	private GameObject _openGrp;
	[SerializeField]
	private GameObject _closeGrp;

	[SerializeField]
	private GameObject _doorLeft;
	[SerializeField]
	private GameObject _doorRight;

	[SerializeField]
	private GameObject _doorAll;

	[SerializeField]
	private GameObject _rope;
	[SerializeField]
	private GameObject _livingKey;


	[SerializeField]
	private int _nowOrder;
	/// <summary>
	/// Holds the rows from the latest StartEvent call; it is replaced on every step rather than
	/// read across calls.
	/// </summary>
	List<ExcelGameData.EventList> _eList = new List<ExcelGameData.EventList>();

	[SerializeField]
	private int _eId;

	[SerializeField]
	private int _sId;

	[SerializeField]
	private bool _isOpened;

	protected override void Awake(){
		base.Awake ();

		// _nowOrder is 1-based: StartEvent reads _eList[_nowOrder-1].
		_nowOrder = 1;

		_sId = 704;
	}
	protected override void Start(){
		base.Start ();

		_openGrp.SetActive (false);
		_closeGrp.SetActive (true);

		// The key and rope are hidden once the key is owned or unlock-door flag 21 is set, so the
		// pickup is offered only while neither holds.
		if (PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_LIVING_KEY) || PlayerDataController.GetInstance ().GetUnlockDoorData (21)) {
			_livingKey.SetActive (false);
			_rope.SetActive (false);
		} else {
			_livingKey.SetActive (true);
			_rope.SetActive (true);
		}
	}

	/// <summary>
	/// Chooses the event-list variant for the current _eId. For 705 it returns 1 while the rope is
	/// visible and 2 after it is hidden. For 706 it returns 2 only when the cutter is equipped.
	/// Every other id gets 1.
	/// </summary>
	private int CheckEventType(){
		int eType = 1;

		switch (_eId) {
		//Ropeタップ
		case 705:
			if (_rope.activeSelf) {
				eType = 1;
			} else {
				eType = 2;
			}
			break;

			//Doorタップ
		case 706:
			if (_equipItem == Define.ITEM_CUTTER) {
				eType = 2;
			} else {
				eType = 1;
			}
			break;
		default:
			break;
		}

		return eType;
	}

	public void InitDisp(int sceneId){
	}

	/// <summary>
	/// Hides the key and opens a get-item popup for the living-key item under the main popup
	/// canvas, passing null as the popup's second InitDisp argument.
	/// </summary>
	public void PressKeyBtn(){
		_livingKey.SetActive (false);

		GameObject popupGetItemObject =	_mmc.GetPopupFactory ().CreatePopupGetItem ();
		popupGetItemObject.transform.SetParent (_mmc.canvasMainPopup.transform, false);
		popupGetItemObject.transform.localPosition = new Vector3 (0, 0, 0);

		ExcelGameData.ItemInfo getItemInfo = ExcelDataController.GetInstance ().GetItemByItemId (Define.ITEM_LIVING_KEY);
		popupGetItemObject.GetComponent<PopupGetItemView> ().InitDisp (getItemInfo, null);
	}

	/// <summary>
	/// Toggles _isOpened and swaps which of the open and closed groups is active, with the same
	/// sound in both directions; StartEvent also calls it for a chg_object row whose msg is Door.
	/// </summary>
	public void TouchDoor(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_10", 0.0f);

		if (_isOpened) {
			_isOpened = false;

			_openGrp.SetActive (false);
			_closeGrp.SetActive (true);
		} else {
			_isOpened = true;

			_openGrp.SetActive (true);
			_closeGrp.SetActive (false);
		}
	}

	//Touch Objectを触れた瞬間の処理
	public void TouchObject(int objId){
		// Tap rows are keyed by scene id, object id and current day, so the same object can react
		// differently on different days; a missing row ends the tap silently.
		int tapDays = PlayerDataController.GetInstance ().daysData;

		ExcelGameData.TapEvent2d tapInfo =	ExcelDataController.GetInstance ().GetTapEvent2D (_sId, objId, tapDays);

		if (null == tapInfo) {
			return;
		}

		Debug.Log ("tap info  :" + objId + " event_type " + tapInfo.eventType);
		switch (tapInfo.eventType) {
		//メッセージ
		case Define.TYPE_TAP_EVENT_2D_MSG:
			_mmc.umView.DispMsgDialog(tapInfo.msg, "2D");
			break;
			//Eventスタート
		case Define.TYPE_TAP_EVENT_2D_GIMMICK:
			_eId = tapInfo.eventId;
			StartEvent ();
			break;
		default:
			break;
		}
	}

	//次のイベントに移るフロー処理など
	public void NextEvent(){
		_nowOrder++;
		Debug.Log ("Next Event :" + _nowOrder);
		StartEvent ();
	}

	//Eventを開始する処理
	public void StartEvent(){
		_eList = ExcelDataController.GetInstance().GetEventListByEventId(_eId, CheckEventType());

		Debug.Log ("eList Cont:" + _eList.Count);

		// When _nowOrder has moved one past the last row, the sequence is done. For example, with
		// 3 rows, the NextEvent after row 3 sets _nowOrder to 4, and 3 == 4-1 finishes.
		if (_eList.Count == _nowOrder-1) {
			FinishThisEvent ();
			return;
		}

		ExcelGameData.EventList eveData = _eList [_nowOrder-1];

		Debug.Log ("eveData action:" + eveData.action );

		PlaySoundAndVibEvent (eveData);

		//次へ押して物語をすすめる
		if (eveData.action.Equals("text_next")) {
			_mmc.umView.DispBlockLayer ();
			_mmc.umView.DispMsgDialog (eveData.msg, "2D", NextEvent);
			//次へ押さずに両方物語をすすめる
		} else if (eveData.action.Equals ("text")) {
			// A plain text row shows its message without a callback and leaves _nowOrder
			// unchanged.
			_mmc.umView.DispMsgDialog (eveData.msg, "2D");
		} else if (eveData.action.Equals("get_archive")) {
		} else if (eveData.action.Equals("get_item")) {
			//オブジェクトの入れ替え orオブジェクトを消す
		} else if (eveData.action.Equals ("chg_object")) {
			// chg_object rows apply the scene change named by msg, then move straight on to the
			// next row without waiting for input.
			if (eveData.msg.Equals ("Door")) {
				TouchDoor ();

			}else if (eveData.msg.Equals ("Rope")) {
				_rope.SetActive (false);
			}

			NextEvent ();
		}
	}

	//AnimationのCallBack
	public void FinishAnimCallBack() {
	}

	public void FinishThisEvent(){
		// Resetting _nowOrder to 1 makes the next gimmick tap start its event list from the first
		// row.
		_nowOrder = 1;
		_mmc.umView.DestroyBlockLayer ();
		_mmc.umView.dispFinishMethod = null;
	}

	public override void ClickCloseButton(){
		base.ClickCloseButton ();
	}
}
