/*
 * Runs a 2D close-up where the lever must be pulled with the lid closed before opening the lid
 * shows a number instead of a tap point. TouchLever counts pulls only while the lid is closed,
 * plays a sound, and starts event 709. CheckEventType picks variant 2 or 3 from the lid state, so
 * the same lever event yields different rows open and closed. TouchObject and NextEvent feed the
 * same StartEvent loop, which walks the list by the 1-based _nowOrder; FinishThisEvent resets it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Scene2DMode709View : Scene2DModeView {

	[SerializeField]
	private GameObject _openLid;
	[SerializeField]
	private GameObject _closeLid;

	[SerializeField]
	private GameObject _number;


	[SerializeField]
	private GameObject _tapPoint;


	[SerializeField]
	private int _nowOrder;
	List<ExcelGameData.EventList> _eList = new List<ExcelGameData.EventList>();

	[SerializeField]
	private int _terrorId;

	[SerializeField]
	private int _sId;

	[SerializeField]
	private int _eId;

	[SerializeField]
	private bool _isOpen;

	[SerializeField]
	private int _tapLeverCount;


	protected override void Awake(){
		base.Awake ();

		_nowOrder = 1;
		_sId = 709;
		_terrorId = 701;
	}
	protected override void Start(){
		base.Start ();

		_closeLid.SetActive (true);
		_openLid.SetActive (false);

		_number.SetActive (false);
	}



	/// <summary>
	/// Returns 2 while the lid is open and 3 while it is closed; the initial 0 is always
	/// overwritten.
	/// </summary>
	private int CheckEventType(){
		int eType = 0;

		if (_isOpen) {
			eType = 2;
		} else {
			eType = 3;
		}
		
		return eType;
	}



	public void InitDisp(int sceneId){
	}

	/// <summary>
	/// Closing hides both the tap point and the number, so whichever one was shown disappears with
	/// the lid.
	/// </summary>
	public void TouchLid(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_10", 0.0f);

		if (_isOpen) {
			_closeLid.SetActive (true);
			_openLid.SetActive (false);
			_tapPoint.SetActive (false);
			_number.SetActive (false);
			_isOpen = false;
		} else {
			_closeLid.SetActive (false);
			_openLid.SetActive (true);

			//レバー３回で次のステップを表示する
			if (_tapLeverCount > 2) {
				_number.SetActive (true);
			} else {
				_tapPoint.SetActive (true);
			}
			_isOpen = true;
		}
	}

	public void TouchLever(){
		_eId = 709;

		// Pulls with the lid open are neither counted nor sounded, yet StartEvent still runs with
		// the open-lid variant.
		if (!_isOpen) {
			_tapLeverCount++;
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day7_2", 0.0f);
		}

		StartEvent ();
	}

	//Touch Objectを触れた瞬間の処理
	public void TouchObject(int objId){
		int tapDays = PlayerDataController.GetInstance().daysData;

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

		// Finishes once _nowOrder is one past the last row; e.g. a two-row list finishes when
		// NextEvent raises _nowOrder to 3.
		if (_eList.Count == _nowOrder-1) {
			FinishThisEvent ();
			return;
		}

		ExcelGameData.EventList eveData = _eList [_nowOrder-1];

		Debug.Log ("eveData action:" + eveData.action );


		//次へ押して物語をすすめる
		if (eveData.action.Equals("text_next")) {
			_mmc.umView.DispBlockLayer ();
			_mmc.umView.DispMsgDialog (eveData.msg, "2D", NextEvent);
			//次へ押さずに両方物語をすすめる
		} else if (eveData.action.Equals ("text")) {
			// A text row shows its message without a callback, leaving _nowOrder where it is.
			_mmc.umView.DispMsgDialog (eveData.msg, "2D");
		} else if (eveData.action.Equals ("chg_object")) {
		}
	}

	//次のイベントに移るフロー処理など
	public void FinishThisEvent(){
		_mmc.umView.DestroyBlockLayer ();
		_mmc.umView.dispFinishMethod = null;

		// Returning _nowOrder to 1 makes the next lever pull or tap replay the event list from its
		// first row.
		_nowOrder = 1;
	}
}
