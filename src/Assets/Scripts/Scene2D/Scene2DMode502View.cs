/*
 * Plays a short scripted sequence when the book is pressed. The event list for event 504 is chosen
 * by whether a baseball bat is equipped, then walked one entry at a time. Each entry can play a
 * sound, vibrate, and show a dialog or a file popup. Chained dialogs and the popup step on through
 * NextEvent. The walk ends in FinishThisEvent once every entry is used. The book is hidden at
 * Start if diary 5 is already held.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * ＠クラス概要 SencenMode502に用いるViewクラス
 *
 * > SencenMode502のシーン起動直後のイベントを管理する。
 */

public class Scene2DMode502View : Scene2DModeView
{
	List<ExcelGameData.EventList> _eList = new List<ExcelGameData.EventList>();

	[SerializeField]
	GameObject _bookObj;

	[SerializeField]
	int _nowOrder;

	[SerializeField]
	int _eId;

	public Scene2DMode502View()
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

		// Awake overwrites any inspector values, so the walk starts at the first entry of event
		// 504.
		_nowOrder = 1;
		_eId = 504;
	}

    /// <summary>
    /// 初期化を行う際に実行されるメソッド
    /// </summary>
    protected override void Start()
	{
		base.Start();
		if (PlayerDataController.GetInstance().CheckHasFile(Define.FILE_DIARY_5)){
			_bookObj.SetActive(false);
		}

	}


	public void InitDisp(int sceneId){
	}

	public void PressBookBtn()
	{
		var hasItem = PlayerDataController.GetInstance().GetEquipHasItem();
		// Type 2 is used when nothing is equipped or the item isn't the bat, and type 3 when the
		// bat is equipped.
		if (hasItem == null || hasItem.itemId != Define.ITEM_BASEBALL_BAT){
			_eList = ExcelDataController.GetInstance ().GetEventListByEventId (_eId, 2);
		}else{
			_eList = ExcelDataController.GetInstance ().GetEventListByEventId (_eId, 3);
		}

		// _nowOrder is not reset here, so pressing again continues from where the last walk
		// stopped.
		StartEvent();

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

		// _nowOrder is 1-based, so the list is used up when it is one past Count. Example: with 3
		// entries, the fourth call sees 3 == 4 - 1 and finishes.
		if (_eList.Count == _nowOrder - 1){
			FinishThisEvent();
			return;
		}

		var eveData = _eList [_nowOrder - 1];
		Debug.Log ("eveData action:" + eveData.action);


		if (!eveData.seStr.Equals("none")){
			//オーディオ再生
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(eveData.seStr, 0f);
		}

		if (eveData.vib){
			//モバイル用のバイブレーション開始
			MobileController.GetInstance().StartVibration();
		}


		//フラグメントの取得
		if (eveData.action.Equals("text_next")){
			/**
			 * 画面をブロックして新しいダイアログを表示
			 */
			_mmc.umView.DispBlockLayer();
			// NextEvent is the dialog callback, so the next entry plays only after this one
			// closes; plain "text" entries pass no callback and leave the walk there.
			_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D, NextEvent);
			_bookObj.SetActive(false);

		}else if (eveData.action.Equals("text")){
			/**
			 * 新しいダイアログを表示
			 */
			_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D);

		}else if (eveData.action.Equals("get_archive")){
			//ファイルの獲得
			GameObject popupFile = _mmc.GetPopupFactory().CreatePopupGetFile();
			// Parenting with false keeps the popup's local values, then it is centred on the popup
			// canvas.
			popupFile.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			popupFile.transform.localPosition = new Vector3(0f, 0f, 0f);
			//ファイル情報を作る
			var thisFileInfo = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_DIARY_5);
			//初期化処理
			popupFile.GetComponent<PopupGetFileView>().InitDisp(thisFileInfo, NextEvent);

		}else if (eveData.action.Equals("get_item")){
			//アイテムの獲得

		}
	}


	public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		_animScript.SetBool("isClosed", true);
	}


}
