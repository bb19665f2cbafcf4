/*
 * Runs an ordered-selection puzzle. The player presses numbered box buttons, each of which is
 * appended once to _choiceValue, and then presses the commit button. A selection whose length and
 * order match _currectValue plays the success steps of event 505 type 5, which can swap room
 * objects and place a file object before closing the scene. Any other selection resets every
 * button after one second. Until story progress reaches the seventh living-room puzzle clear,
 * every button is disabled and a message from event 505 type 4 is shown instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

/**
 * ＠クラス概要 SencenMode503に用いるViewクラス
 *
 * > SencenMode503のシーン起動直後のイベントを管理する。
 */

public class Scene2DMode503View : Scene2DModeView
{
	[SerializeField]
	GameObject _btnGroup;

	[SerializeField]
	GameObject _commitBtn;

	Sprite[] _thisSceneSprites;

	[SerializeField]
	List<int> _choiceValue = new List<int>();

	[SerializeField]
	List<int> _currectValue = new List<int>();

	int _nowOrder = 1;

	public Scene2DMode503View()
	{

	}


    /// <summary>
    /// 初期化が実行される前に実行される。
    /// いくつかのSingletonは、Start()のタイミングで実行されヌルポになることが確認されている。
    /// Start系統の処理は基本的にAwake内に書く。
    /// </summary>
    protected override void Awake()
	{
		// The sprite atlas has to be loaded here, before Start calls ResetPressBtn, which looks up
		// every button sprite by name.
		base.Awake();

		//シーンで使用するスプライトの読み込み
		_thisSceneSprites = Resources.LoadAll<Sprite>("Atlas/EventBarnRoomLastPuzzleAtlas_2");
	}

    /// <summary>
    /// 初期化を行う際に実行されるメソッド
    /// </summary>
    protected override void Start()
	{
		base.Start();
		ResetPressBtn();
		// Below the threshold the puzzle is locked: the buttons stay visible but can't be pressed.
		if (Define.PROGRESS_SEVENTH_CLEAR_LIVING_PUZZLE > PlayerDataController.GetInstance().storyProgress){
			//入れない
			foreach(Transform pairBtn in _btnGroup.transform){
				pairBtn.gameObject.GetComponent<UnityEngine.UI.Button>().enabled = false;
			}

			_commitBtn.GetComponent<UnityEngine.UI.Button>().enabled = false;
			var eList = ExcelDataController.GetInstance().GetEventListByEventId(505, 4);
			//メッセージ
			//ダイアログ表示
			_mmc.umView.DispMsgDialog(eList[0].msg, EXT_2D);

		}


	}

	public void InitDisp(int sceneId){
	}

	void ResetPressBtn(){
		_closeButton.SetActive(true);
		_commitBtn.GetComponent<UnityEngine.UI.Button>().enabled = true;
		_commitBtn.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, sprite => sprite.name.Equals("barn_room_enter_off"));

		// Each box is named by its number, which selects its sprite; for example, box "2" gets
		// barn_room_box_2_off.
		foreach(Transform pairBtn in _btnGroup.transform){
			var objNum = int.Parse(pairBtn.gameObject.name);
			pairBtn.GetComponent<UnityEngine.UI.Button>().enabled = true;
			pairBtn.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, sprite => sprite.name.Equals("barn_room_box_" + objNum.ToString() + "_off"));
		}

		// Clearing the choices makes every reset start a fresh selection.
		_choiceValue.Clear();
	}

	bool JudgeChoiceAnswer()
	{
		// This runs only when the counts match, so it checks order. Example: with _currectValue
		// {3,1,2}, pressing 3, 1, 2 passes, while 1, 3, 2 fails at the first slot.
		int idx = 0;
		foreach(int val in _choiceValue){
			if (val != _currectValue[idx]){
				return false;
			}
			idx++;
		}
		return true;
	}

	/// <summary>
	/// Presses the commit button.
	/// 逃げ出す玄関のボタンを押す
	/// </summary>
	public void PressCommitBtn()
	{
		_commitBtn.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, sprite => sprite.name.Equals("barn_room_enter_on"));
		// The commit button stays off until ResetPressBtn re-enables it after a failure.
		_commitBtn.GetComponent<UnityEngine.UI.Button>().enabled = false;
		if (_choiceValue.Count != _currectValue.Count){
			// Invoke finds the method by its name, so renaming InvokeChoiceFailed breaks this
			// delayed reset.
			Invoke("InvokeChoiceFailed", 1.0f);
			return;
		}//選択数が一致してなければ問答無用で不正解
		// The close button is hidden once a full-length answer is committed; a wrong answer brings
		// it back through ResetPressBtn.
		_closeButton.SetActive(false);

		if (JudgeChoiceAnswer()){
			Debug.Log("success");
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_4", 0f);
			SuccessPuzzle();
		}else{
			Invoke("InvokeChoiceFailed", 1.0f);
		}
	}

	public void PressChoiceBtn(GameObject obj)
	{
		var selNo = int.Parse(obj.name);

		var sp = Array.Find(_thisSceneSprites, sprite => sprite.name.Equals("barn_room_box_" + selNo.ToString() + "_on"));
		obj.GetComponent<Image>().sprite = sp;
		// Disabling the pressed box stops it from being added twice.
		obj.GetComponent<UnityEngine.UI.Button>().enabled = false;
		_choiceValue.Add(selNo);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_3", 0f);
	}

	public void InvokeChoiceFailed()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_3", 0f);
		ResetPressBtn();

	}

	/// <summary>
	/// 次出来事を再生
	/// </summary>
	public void NextEvent()
	{
		_nowOrder ++;
		Debug.Log ("Next Event :" + _nowOrder);
		//次のイベント処理
		SuccessPuzzle();
	}

	/// <summary>
	/// treeListのノードを基にイベントを発動する
	/// </summary>
	public void SuccessPuzzle()
	{
		// The list is fetched again on every step. The 1-based _nowOrder picks the entry and
		// equals Count + 1 when all entries are used.
		var eList = ExcelDataController.GetInstance().GetEventListByEventId(505, 5);

		if (eList.Count == _nowOrder - 1){
			FinishThisEvent();
			return;
		}

		// Only text_next, chg_object and del_object lead on to NextEvent; any other action leaves
		// the walk at this entry.
		var eveData = eList [_nowOrder - 1];
		Debug.Log ("eveData action:" + eveData.action);

        //フラグメントの取得
        if (eveData.action.Equals("text_next"))
        {
			/**
			 * 画面をブロックして新しいダイアログを表示
			 */
			_mmc.umView.DispBlockLayer();
			// NextEvent runs when this dialog closes, so the next entry waits for the player.
			_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D, NextEvent);

        }
        else if (eveData.action.Equals("text"))
        {

		}else if (eveData.action.Equals("get_item")){
			//アイテムの獲得
		
		}else if (eveData.action.Equals("chg_object")){
			//オブジェクトの変更
			//オブジェクトの生成
			var effect = _mmc.GetRoomObjFactory().CreateRoomObject(eveData.msg);
			//エフェクトの初期化
			var roomObjInfoItem = ExcelDataController.GetInstance().GetRoomObjectById(527, PlayerDataController.GetInstance().daysData);
			//エフェクトの親の設定
			effect.transform.SetParent(_mmc.roomObjList[eveData.roomId].transform, true);
			// The object is parented with its world position kept, then moved to the position
			// stored for room object 527 on the current day.
			effect.transform.localPosition = roomObjInfoItem.pos;
			//エフェクトオブジェクトの生成
			var fileObj = _mmc.GetFileFactory().CreateFileObject(Define.FILE_DOLLS_NOTE);
			//親オブジェクトの設定
			fileObj.transform.SetParent(effect.transform, true);
			// A fixed offset places the dolls-note file object relative to the new room object,
			// and its file info is attached so it can be used.
			fileObj.transform.localPosition = new Vector3(-0.13f, -0.04f, -0.38f);
			var fileInfoItem = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_DOLLS_NOTE);
			fileObj.GetComponent<FileObjectView>().fileInfo = fileInfoItem;

			// No player input is needed here, so the walk continues at once.
			NextEvent();
		}else if (eveData.action.Equals("del_object")){
			//オブジェクトの削除
			_mmc.roomObjList[eveData.roomId].transform.FindChild("RoomObject_526").gameObject.SetActive(false);
			NextEvent();

		}
  
	}

	public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		_animScript.SetBool("isClosed", true);
	}


}
