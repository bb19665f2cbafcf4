/*
 * Handles taps in a 2D scene. Each tap looks up a tap event for scene 703, the tapped object and
 * the current day, then either shows a message or starts a gimmick sequence. The sequence's
 * entries come from the gimmick's event id and a type chosen from the equipped item. Entries can
 * chain dialogs, flash the screen or grant an item, and the sequence ends in FinishThisEvent. A
 * flash layer is given this GameObject as mngObj, and FinishAnimCallBack removes that layer and
 * moves on.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * ＠クラス概要 SencenMode703に用いるViewクラス
 *
 * > SencenMode703のシーン起動直後のイベントを管理する。
 */

public class Scene2DMode703View : Scene2DModeView
{
	List<ExcelGameData.EventList> _eList = new List<ExcelGameData.EventList>();

	[SerializeField]
	GameObject _flashLayer;

	[SerializeField]
	int _nowOrder;

	[SerializeField]
	int _eId;

	[SerializeField]
	int _sId;

	public Scene2DMode703View()
	{
	}

    /// <summary>
    /// 初期化が実行される前に実行される。
    /// いくつかのSingletonは、Start()のタイミングで実行されヌルポになることが確認されている。
    /// Start系統の処理は基本的にAwake内に書く。
    /// </summary>
    protected override void Awake()
	{
		base.Awake();

		_nowOrder = 1;
		_sId = 703;
	}

    /// <summary>
    /// 初期化を行う際に実行されるメソッド
    /// </summary>
    protected override void Start()
	{
		base.Start();

	}

	/// <summary>
	/// 2D部屋でおこるイベントのタイプを判定する
	/// </summary>
	/// <returns>The event type.</returns>
	int CheckEventType()
	{
		int ret = 0;

		// Example: with the camera equipped and no toilet photo the type is 2; with the photo, or
		// with any other item, the type is 1.
		if (_equipItem == Define.ITEM_CAMERA){
			if (PlayerDataController.GetInstance().GetHasItem(Define.ITEM_TOILET_PHOTO) != null){
				ret = 1;
			}else{
				ret = 2;
			}
		}else{
			ret = 1;
		}
		return ret;
	}

	public void InitDisp(int sceneId){
	}

	public void TouchObject(int objId)
	{
		int days = PlayerDataController.GetInstance().daysData;
		base.Awake();
		// A null result means no tap event exists for this object on this day, so the tap does
		// nothing.
		ExcelGameData.TapEvent2d tapInfo = ExcelDataController.GetInstance().GetTapEvent2D(_sId, objId , days);

		if (tapInfo == null){
			return ;
		}
		Debug.Log("tap info  :" + objId + " event_type " + tapInfo.eventType);
		switch(tapInfo.eventType){

		case Define.TYPE_TAP_EVENT_2D_MSG:
			_mmc.umView.DispMsgDialog(tapInfo.msg, EXT_2D);
			break;

		case Define.TYPE_TAP_EVENT_2D_GIMMICK:
			// The gimmick's event id is kept so that every StartEvent call reloads the same
			// event's list.
			_eId = tapInfo.eventId;
			StartEvent();
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// 次出来事を再生
	/// </summary>
	public void NextEvent()
	{
		_nowOrder ++;
		Debug.Log ("Next Event :" + _nowOrder);
		//次のイベント処理
		StartEvent();
	}

	/// <summary>
	/// treeListのノードを基にイベントを発動する
	/// </summary>
	public void StartEvent()
	{
		//今のイベントタイプを取得する

		_eList = ExcelDataController.GetInstance ().GetEventListByEventId (_eId, CheckEventType());
		Debug.Log ("eList Cont:" + _eList.Count);

		// The list is reloaded on every step with the current type, so a change of item or photo
		// between steps changes which list is indexed. _nowOrder is 1-based, and the sequence ends
		// when it is one past Count.
		if (_eList.Count == _nowOrder - 1){
			FinishThisEvent();
			return;
		}



		var eveData = _eList [_nowOrder - 1];
		Debug.Log ("eveData action:" + eveData.action);

		// Runs for every entry before its action is handled.
		PlaySoundAndVibEvent (eveData);

        //フラグメントの取得
        if (eveData.action.Equals("text_next"))
        {
			/**
			 * 画面をブロックして新しいダイアログを表示
			 */
			_mmc.umView.DispBlockLayer();
			_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D, NextEvent);

        }
        else if (eveData.action.Equals("text"))
        {
			/**
			 * 新しいダイアログを表示
			 */
			_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D);

		}else if (eveData.action.Equals("get_archive")){
		}else if (eveData.action.Equals("screen_flash")){
			_flashLayer = _mmc.GetPopupFactory().CreateFlashLayer();
			_flashLayer.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			_flashLayer.transform.localPosition = new Vector3(0f, 0f, 0f);
			// mngObj is set to this GameObject; FinishAnimCallBack below destroys this layer and
			// advances the sequence.
			_flashLayer.GetComponent<AnimFinishCallBackView>().mngObj = this.gameObject;
		}else if (eveData.action.Equals("get_item")){
			//アイテムの獲得
			GameObject popupItem = _mmc.GetPopupFactory().CreatePopupGetItem();
			popupItem.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			popupItem.transform.localPosition = new Vector3(0f, 0f, 0f);
			//アイテム情報を作る
			var thisItemInfo = ExcelDataController.GetInstance().GetItemByItemId(int.Parse(eveData.msg));
			//初期化処理
			popupItem.GetComponent<PopupGetItemView>().InitDisp(thisItemInfo, null);
			// For get_item, msg holds the item id as digits. The sequence ends as soon as the
			// popup opens, because the popup gets no callback.
			FinishThisEvent();
		}
  
	}


	public void FinishAnimCallBack(){
		Destroy(_flashLayer);
		// Advancing after the flash lets the next entry play.
		NextEvent();
	}

	public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		_animScript.SetBool("isClosed", true);

	}




}
