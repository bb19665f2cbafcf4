/*
 * Drives a 2D scene with a lid, a diary and a ghost. Start chooses the lid and diary state from
 * whether diary 4 is held. Each lid press toggles the lid and counts the press. On the third
 * press, unless terror effect 601 is already recorded, the ghost is shown, terror event 601
 * starts, the open-lid button is locked for 1.5 seconds, and achievement 10 is submitted. Pressing
 * the diary opens a get-file popup for diary 4. StartEvent and NextEvent walk _eList entry by
 * entry and end in FinishThisEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using UniRx;
using System;

/**
 * ＠クラス概要 SencenMode601に用いるViewクラス
 *
 * > SencenMode601のシーン起動直後のイベントを管理する。
 */

public class Scene2DMode601View : Scene2DModeView 
{
	List<ExcelGameData.EventList> _eList = new List<ExcelGameData.EventList>();

	[SerializeField]
	GameObject _bathRoom2d;

	[SerializeField]
	GameObject _closeLid;

	[SerializeField]
	GameObject _openLid;

	[SerializeField]
	GameObject _diary;

	[SerializeField]
	GameObject _ghost;

	[SerializeField]
	int _nowOrder;
	[SerializeField]
	int _eId;

	[SerializeField]
	int _sId;

	[SerializeField]
	int _lidOpenCnt;
	IDisposable _lidDelay;
	public Scene2DMode601View()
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
		// Awake overrides the inspector values of _nowOrder, _sId and the press counter.
		_sId = 602;

		_lidOpenCnt = 0;
	}

    /// <summary>
    /// 初期化を行う際に実行されるメソッド
    /// </summary>
    protected override void Start()
	{
		base.Start();
		//ファイル4をもっていると2D背景を表示を変える
		if (PlayerDataController.GetInstance().CheckHasFile(Define.FILE_DIARY_4)){
			//蓋が開いている
			_closeLid.SetActive(false);
			_openLid.SetActive(true);
			_diary.SetActive(false);
		}else{
			//蓋はしまっている
			_closeLid.SetActive(true);
			_openLid.SetActive(false);
			_diary.SetActive(true);
		}
	}


	public void InitDisp(int sceneId){
	}

	void OnDestroy()
	{
		// Disposing the subscription cancels a pending 1.5-second delay, so its callback doesn't
		// reach the button after this view is gone.
		if (null != _lidDelay) _lidDelay.Dispose();
	}

	public void PressLidBtn(int ty)
	{
		//蓋の開閉処理
		if (ty == 1){
			_closeLid.SetActive(false);
			_openLid.SetActive(true);
			// The diary only appears inside the open lid while diary 4 hasn't been taken.
			if (PlayerDataController.GetInstance().CheckHasFile(Define.FILE_DIARY_4)){
				_diary.SetActive(false);
			}else{
				_diary.SetActive(true);
			}

		}else if (ty == 2){
			_closeLid.SetActive(true);
			_openLid.SetActive(false);
			_diary.SetActive(false);
		}
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_10", 0f);
		// Every press counts, whether it opens or closes. Example: open, close, open triggers on
		// the second open.
		_lidOpenCnt++;
		//3回蓋を空けようとするとテレスフラグON＆ターミナルイベントON
		if (_lidOpenCnt == 3){
			//最終行動類
			int terrorNum = 601;
			// If the effect is already recorded, the ghost, event, lock and achievement are all
			// skipped; since the counter keeps rising past 3, no later press retries.
			if (PlayerDataController.GetInstance().GetTerrorEffectData(terrorNum)){ return ;}

			_ghost.SetActive(true);

			//ターミナライベントの呼び出し
			_mmc.emc.StartTerrorEvent(terrorNum, null);

			// The open-lid button is disabled here and re-enabled by the delayed subscription
			// below.
			_openLid.GetComponent<UnityEngine.UI.Button>().enabled = false;
			//1.5秒後に蓋のボタンを復活
			_lidDelay = Observable.Delay(Observable.Return(transform.position), TimeSpan.FromMilliseconds(1500))
					.Subscribe(_ => {
						_openLid.GetComponent<UnityEngine.UI.Button>().enabled = true;
					});

			//実績開放
			AchieveManageController.GetInstance().SubmitAchievement(10);

		}

	}


	public void PressDiaryBtn()
	{
		// The diary is hidden at once; the popup gets no callback, so nothing follows when it
		// closes.
		_diary.SetActive(false);
		//ファイルの獲得
		GameObject popupFile = _mmc.GetPopupFactory().CreatePopupGetFile();
		popupFile.transform.SetParent(_mmc.canvasMainPopup.transform, false);
		popupFile.transform.localPosition = new Vector3(0f, 0f, 0f);
		//ファイル情報を作る
		var thisFileInfo = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_DIARY_4);
		//初期化処理
		popupFile.GetComponent<PopupGetFileView>().InitDisp(thisFileInfo, null);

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

		// With an empty _eList and _nowOrder at 1, 0 == 0 holds and the scene closes immediately.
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
			// NextEvent is the callback, so each text_next entry waits for its dialog to close
			// before the next one plays.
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
		// The ghost is destroyed rather than hidden when this callback runs.
		Destroy (_ghost);
	}

    public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		_animScript.SetBool("isClosed", true);
	}

}
