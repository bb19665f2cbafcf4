/*
 * Shows a straw doll in a 2D scene only while it can still be taken. The doll is hidden once story
 * progress passes the fourth nail-icon step, or if the player already holds the straw man or the
 * iron nail. Pressing the doll hides it and opens a get-item popup for the straw man. StartEvent
 * walks _eList entry by entry with the 1-based _nowOrder, chains through NextEvent, and ends in
 * FinishThisEvent.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * ＠クラス概要 SencenMode702に用いるViewクラス
 *
 * > SencenMode702のシーン起動直後のイベントを管理する。
 */

public class Scene2DMode702View : Scene2DModeView
{
	List<ExcelGameData.EventList> _eList = new List<ExcelGameData.EventList>();

	[SerializeField]
	GameObject _doll;

	[SerializeField]
	int _nowOrder;

	[SerializeField]
	int _eId;

	[SerializeField]
	int _sId;

	public Scene2DMode702View()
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
		_sId = 702;
	}

    /// <summary>
    /// 初期化を行う際に実行されるメソッド
    /// </summary>
    protected override void Start()
	{
		base.Start();
		// Progress is checked first, so past that point the doll is hidden even when neither item
		// is held.
		if (Define.PROGRESS_FOURTH_GET_ICON_NAIL < PlayerDataController.GetInstance().storyProgress){
			_doll.SetActive(false);
		}else if(PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_STRAW_MAN) || PlayerDataController.GetInstance().CheckHasItem(Define.ITEM_IRON_NAIL)){
			_doll.SetActive(false);
		}else{
			_doll.SetActive(true);
		}
	}


	public void InitDisp(int sceneId){
	}


	public void PressDollBtn()
	{
		// The doll is hidden before the popup opens; the popup has no callback, so nothing follows
		// when it closes.
		_doll.SetActive(false);

		//アイテムの取得
		GameObject popupItem = _mmc.GetPopupFactory().CreatePopupGetItem();
		popupItem.transform.SetParent(_mmc.canvasMainPopup.transform, false);
		popupItem.transform.localPosition = new Vector3(0f, 0f, 0f);
		//アイテム情報を作る
		var thisItemInfo = ExcelDataController.GetInstance().GetItemByItemId(Define.ITEM_STRAW_MAN);
		//初期化処理
		popupItem.GetComponent<PopupGetItemView>().InitDisp(thisItemInfo, null);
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
		Debug.Log ("eList Cont:" + _eList.Count);

		// _eList starts empty, so a call with _nowOrder at 1 finishes at once, because 0 == 1 - 1.
		if (_eList.Count == _nowOrder - 1){
			FinishThisEvent();
			return;
		}

		var eveData = _eList [_nowOrder - 1];
		Debug.Log ("eveData action:" + eveData.action);

        //フラグメントの取得
        if (eveData.action.Equals("text_next"))
        {
			/**
			 * 画面をブロックして新しいダイアログを表示
			 */
			_mmc.umView.DispBlockLayer();
			// NextEvent as the callback makes each text_next entry wait for its dialog to close.
			_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D, NextEvent);

        }
        else if (eveData.action.Equals("text"))
        {
			/**
			 * 新しいダイアログを表示
			 */
			_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D);

		}else if (eveData.action.Equals("get_archive")){
			//ファイルの獲得
			GameObject popupFile = _mmc.GetPopupFactory().CreatePopupGetFile();
			popupFile.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			// The popup is centred on the popup canvas, and NextEvent runs when it closes.
			popupFile.transform.localPosition = new Vector3(0f, 0f, 0f);
			//ファイル情報を作る
			var thisFileInfo = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_DIARY_5);
			//初期化処理
			popupFile.GetComponent<PopupGetFileView>().InitDisp(thisFileInfo, NextEvent);

		}else if (eveData.action.Equals("get_item")){
			//アイテムの獲得

		}
	}


	public void FinishAnimCallBack()
	{
	}

	public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		// Clearing dispFinishMethod and setting isClosed ends the scene; DestroyBlockLayer removes
		// the layer that text_next entries show.
		_animScript.SetBool("isClosed", true);
	}

}
