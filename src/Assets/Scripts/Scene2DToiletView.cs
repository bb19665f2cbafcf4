/*
 * Runs the toilet 2D scene. It shows the backGround2D child named after the current day, falling
 * back to the one named 4. On day 7 it also swaps the background sprite and hides the file pickup
 * once the envelope is owned. Taps, looked up for scene 701 and the current day, become messages,
 * file popups, free magatama pickups or scripted events. StartEvent walks the event list by
 * _nowOrder, NextEvent advances it, and FinishEvent resets both _nowOrder and _eventId. A
 * coroutine counts seconds and fires terror event 702 after 30, and closing may queue a delayed
 * terror event depending on the item held.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine.UI;
using UniRx;

public class Scene2DToiletView : Scene2DModeView {
	[SerializeField]
	private Sprite[] toiletSprites;

	[SerializeField]
	private int _sceneId = 701;
	[SerializeField]
	private int _nowOrder = 1;

	//現在表示中のトイレシーンオブジェクト
	[SerializeField]
	private GameObject _todayObj;

	//クリックしたオブジェクトのイベントID
	[SerializeField]
	private int _eventId;

	//時間の経過
	[SerializeField]
	private int _timeGoesBy;

	protected override void Awake(){
		base.Awake ();
        
		// Loads all sprites of the ToiletAtlas_2 atlas up front so InitDispObjectByDays can pick
		// the day-7 background by sprite name.
		toiletSprites = Resources.LoadAll<Sprite> ("Atlas/ToiletAtlas_2");
	}

	protected override void Start(){
		base.Start ();

		InitDisp ();
	}

	/// <summary>
	/// Returns 1 for the listed event ids and 0 for any other id, including 601, so unlisted ids
	/// fetch the variant-0 list.
	/// </summary>
	private int CheckEventType(){
		int eType = 0;

		switch (_eventId) {
		//最初のシーンで呼び出すイベント
		case 701:
			eType = 1;
			break;
		case 702:
			eType = 1;
			break;
		case 703:
			eType = 1;
			break;
		case 704:
			eType = 1;
			break;
		case 705:
			eType = 1;
			break;
		case 707:
			eType = 1;
			break;
		case 709:
			eType = 1;
			break;
		default:
			break;
		}

		return eType;
	}


	public void InitDisp(){
		InitDispObjectByDays (PlayerDataController.GetInstance().daysData);
		// Starting the coroutine by name lets CoroutineTimeGoesBy stop itself with StopCoroutine
		// under the same name; 1.0 is the tick interval in seconds.
		StartCoroutine ("CoroutineTimeGoesBy", 1.0f);
		// The scroll tutorial is offered one second after the scene opens, and only if its
		// tutorial flag is not yet set.
		Invoke ("InvokeScrollTutorial", 1.0f);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_3", 0.0f);
	}

	public void InvokeScrollTutorial(){
		if (!PlayerDataController.GetInstance().GetTutorialData(Define.TYPE_TUTORIAL_SCROLL)) {
			_mmc.umView.DispTutorialPopup (Define.TYPE_TUTORIAL_SCROLL);
		}
	}

	public void InitDispObjectByDays(int days){
		// Day children are named by the day number; any day without its own child shows the one
		// named 4.
		if (null != backGround2D.transform.FindChild (days.ToString ())) {
			_todayObj = backGround2D.transform.FindChild ( days.ToString ()).gameObject;
		} else {
			_todayObj = backGround2D.transform.FindChild ("4").gameObject;
		}

		_todayObj.SetActive (true);

		//背景の入れ替え
		if (days == 5) {
		} else if (days == 6) {
		} else if (days == 7) {
			backGround2D.GetComponent<Image>().sprite = Array.Find
				(toiletSprites, sprite => sprite.name.Equals("toilet_07"));

			if (PlayerDataController.GetInstance().GetHasFile(Define.FILE_ENVELOPE) != null) {
				_todayObj.transform.FindChild ("TouchFile").gameObject.SetActive (false);
			}
		}
	}

	public void TouchObject(int objId){

		int tapDays = PlayerDataController.GetInstance().daysData;

		base.Awake ();

		// Object 6 hides the TouchFile child of today's object before the tap row is looked up, so
		// it disappears even when no row exists.
		if (objId == 6) {
			_todayObj.transform.FindChild ("TouchFile").gameObject.SetActive (false);
		}

		ExcelGameData.TapEvent2d tapInfo =	ExcelDataController.GetInstance ().GetTapEvent2D (_sceneId, objId, tapDays);

		if (null == tapInfo) {
			return;
		}

		Debug.Log ("tap info  :" + objId + " event_type " + tapInfo.eventType);
		switch (tapInfo.eventType) {
		//メッセージ
		case Define.TYPE_TAP_EVENT_2D_MSG:
			_mmc.umView.DispMsgDialog(tapInfo.msg, "2D");
			break;
			//ファイル入手
		case Define.TYPE_TAP_EVENT_2D_ARCHIVE:
			GameObject popupFile =	_mmc.GetPopupFactory ().CreatePopupGetFile ();
			popupFile.transform.SetParent (_mmc.canvasMainPopup.transform, false);
			popupFile.transform.localPosition = new Vector3 (0, 0, 0);
			ExcelGameData.FileInfo fileInfo = ExcelDataController.GetInstance().GetFileByFileId(tapInfo.eventId);

			popupFile.GetComponent<PopupGetFileView> ().InitDisp(fileInfo, null);
			break;
			//Eventスタート
		case Define.TYPE_TAP_EVENT_2D_GIMMICK:
			_eventId = tapInfo.eventId;
			StartEvent ();
			break;
		case Define.TYPE_TAP_EVENT_2D_MAGATAMA:
			int magatamaId = tapInfo.eventId;
			// Each free magatama id can be collected once. If its flag is already set the tap ends
			// here. Otherwise the flag is set before the count is raised, and the display update,
			// pickup effect and sound follow.
			if (PlayerDataController.GetInstance().GetFreeMagatamaGetData(magatamaId)) {
				return;
			}

			//無料マガタマゲット状況を更新
			PlayerDataController.GetInstance().SetFreeMagatamaGetData(magatamaId);
			//データを追加
			PlayerDataController.GetInstance().PlusMagCount(1, 1);
			//マガタマ表示を更新
			_mmc.umView.InitMagCount ();
			
			//マガタマ取得演出を表示
			GameObject popupMagatama =	_mmc.GetPopupFactory ().CreateGetMagatama ();
			popupMagatama.transform.SetParent (_mmc.canvasMainPopup.transform, false);
			// For magatama rows msg names the child of today's object whose world position places
			// the pickup effect.
			popupMagatama.transform.position = _todayObj.transform.FindChild (tapInfo.msg).gameObject.transform.position;

			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_6", 0.0f);
			break;
		default:
			break;
		}
	}

	//Eventを開始する処理
	public void StartEvent(){
		Debug.Log ("eventId :" + _eventId);
		List<ExcelGameData.EventList> eList = ExcelDataController.GetInstance().GetEventListByEventId(_eventId, CheckEventType());

		// One past the last row means the list is done; e.g. a 2-row list ends when _nowOrder
		// reaches 3.
		if (eList.Count == _nowOrder-1) {
			FinishEvent ();
			return;
		}

		ExcelGameData.EventList eveData = eList [_nowOrder-1];

		Debug.Log ("eveData action:" + eveData.action );

		//次へ押して物語をすすめる
		if (eveData.action.Equals("text_next")) {
			_mmc.umView.DispBlockLayer ();
			_mmc.umView.DispMsgDialog (eveData.msg, "2D", NextEvent);
			//次へ押さずに両方物語をすすめる
		} else if (eveData.action.Equals ("text")) {
			_mmc.umView.DispMsgDialog (eveData.msg, "2D");
			//アイテム入手
		} else if (eveData.action.Equals("get_item")) {
			//シーン遷移
		} else if (eveData.action.Equals ("go_to_2d")) {
			int sceneId = eveData.eventId;
			Debug.Log ("sceneId :" + sceneId);

			ExcelGameData.Scene2d sceneData = ExcelDataController.GetInstance().GetScene2dInfo(sceneId, PlayerDataController.GetInstance().daysData);
			if (null == sceneData) {
				return;
			}

			GameObject scene2dObject = _mmc.GetScene2dFactory ().CreateScene2d (sceneData.prefabName, PlayerDataController.GetInstance().daysData);
			scene2dObject.transform.SetParent (_mmc.canvasScene2d.transform, false);
			scene2dObject.transform.localPosition = new Vector3 (0, 0, 0);
		} else if (eveData.action.Equals("get_archive")) {
			GameObject popupFile =	_mmc.GetPopupFactory ().CreatePopupGetFile ();
			popupFile.transform.SetParent (_mmc.canvasMainPopup.transform, false);
			popupFile.transform.localPosition = new Vector3 (0, 0, 0);

			// For get_archive rows msg holds the file id as text, and NextEvent is handed to the
			// file popup rather than called here.
			ExcelGameData.FileInfo fileInfo = ExcelDataController.GetInstance().GetFileByFileId(int.Parse(eveData.msg));

			popupFile.GetComponent<PopupGetFileView> ().InitDisp(fileInfo, NextEvent);
			//オブジェクトの入れ替え orオブジェクトを消す

		} else if (eveData.action.Equals ("chg_object")) {
			GameObject touchObject = _todayObj.transform.FindChild (eveData.msg).gameObject;

			// Only event 601 has effects for chg_object and del_object. chg_object makes the named
			// child fully opaque and records story progress; del_object hides that child's Diary
			// object.
			if (_eventId == 601) { 
				touchObject.GetComponent<CanvasGroup>().alpha = 1f;
				_mmc.UpdateStoryProgress (Define.PROGRESS_FOURTH_USE_BAR);
			}

		} else if (eveData.action.Equals ("del_object")) {
			GameObject touchObject = _todayObj.transform.FindChild (eveData.msg).gameObject;

			if (_eventId == 601) { 
				touchObject.transform.FindChild ("Diary").gameObject.SetActive (false);
			}
		}

		// Finishing also happens right after the last row is handled, so a final text or
		// chg_object row ends the event without a further NextEvent.
		if (_nowOrder == eList.Count) {
			FinishEvent ();
		}
	}

	public void NextEvent(){
		_nowOrder++;
		Debug.Log ("Next Event :" + _nowOrder);
		StartEvent ();
	}

	//次のイベントに移るフロー処理など
	public void FinishEvent(){
		_mmc.umView.DestroyBlockLayer ();
		_mmc.umView.dispFinishMethod = null;

		_nowOrder = 1;
		// Clearing _eventId makes CheckEventType return 0 until the next gimmick tap sets a new
		// id.
		_eventId = 0;
	}

	//AnimationのCallBack
	public void FinishAnimCallBack() {
	}

	public void ClickCloseButton(){
		base.ClickCloseButton ();

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_3", 0.0f);

		// The photo is checked first, so with both items held only terror event 703 (delay value
		// 500) is considered. The living key alone leads to 811 with 1500. Each fires only while
		// its terror flag is unset.
		if (PlayerDataController.GetInstance ().CheckHasItem (Define.ITEM_TOILET_PHOTO)) {
			int terrorId = 703;
			if (!PlayerDataController.GetInstance().GetTerrorEffectData(terrorId)) {
				_mmc.emc.StartTerrorEventDelay (terrorId, 500.0f, null);
			}
		} else if (PlayerDataController.GetInstance ().CheckHasItem (Define.ITEM_LIVING_KEY)) {
			int terrorId = 811;
			if (!PlayerDataController.GetInstance().GetTerrorEffectData(terrorId)) {
				_mmc.emc.StartTerrorEventDelay (terrorId, 1500.0f, null);
			}

		}
	}

	private IEnumerator CoroutineTimeGoesBy(float t){
		while (true) {
			yield return new WaitForSeconds(t);

			_timeGoesBy++;

			// The counter rises once per tick of t seconds, so with t = 1 the event can fire at
			// the 31st tick, and only if the 702 flag is not already set.
			if (_timeGoesBy > 30
				&& !PlayerDataController.GetInstance().GetTerrorEffectData(702)) {
				StopCoroutine ("CoroutineTimeGoesBy");
				_mmc.emc.StartTerrorEvent (702, null);
			}
		}
	}
}
