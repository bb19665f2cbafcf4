/*
 * Runs a four-dial puzzle in a 2D scene. Each tap turns a dial one quarter step, and when the
 * dial's animation ends its direction is stored and all stored values are checked against the
 * answer list. A full match shows a message dialog. Closing that dialog ends the scene and starts
 * terror event 402. If the blood-knife file is already held at Start, the same clear sequence runs
 * at once.
 */
using UnityEngine;
using System.Collections.Generic;


/**
 * ＠クラス概要 SencenMode401に用いるViewクラス
 *
 * > SencenMode401のシーン起動直後のイベントを管理する。
 */

public class Scene2DMode401View : Scene2DModeView
{
	[SerializeField]
	List<int> _choiceValue;
	[SerializeField]
	List<int> _currectValue;
	[SerializeField]
	GameObject _btnGrp;
	[SerializeField]
	GameObject _drawerObj;

	public Scene2DMode401View()
	{
		_choiceValue = new List<int>();
		_currectValue = new List<int>{0,0,0,0};
	}

    /// <summary>
    /// 初期化が実行される前に実行される。
    /// いくつかのSingletonは、Start()のタイミングで実行されヌルポになることが確認されている。
    /// Start系統の処理は基本的にAwake内に書く。
    /// </summary>
    protected override void Awake()
	{
		base.Awake();
	}

    /// <summary>
    /// 初期化を行う際に実行されるメソッド
    /// </summary>
    protected override void Start()
	{
		base.Start();

		// Four zeros are appended, one slot per dial, so SetChoiceNo can index by dial number
		// minus one.
		for (int i = 0;i < 4;i++){
			_choiceValue.Add(0);
		}

		_drawerObj = _mmc.roomObjList[Define.ROOM_KITCHEN].transform.FindChild("konro_drawer").gameObject;

		// With this file already held, the drawer is flagged and the clear sequence runs
		// immediately, without touching the dials.
		if (PlayerDataController.GetInstance().CheckHasFile(Define.FILE_BLOOD_KNIFE)){
			_drawerObj.GetComponent<TapTargetObjectView>()._isTmp = true;
			ClearThisEvent();
		}
	}

	public void InitDisp(int sceneId){
	}

	void SetChoiceNo(int idx, int val)
	{
		// Dial GameObjects are numbered from 1, so the slot is the number minus one; a number
		// outside the list's range throws ArgumentOutOfRangeException.
		_choiceValue[idx-1] = val;
	}

	bool JudgeChoiceAnswer()
	{
		// Compares slot by slot and fails on the first difference; _currectValue must be at least
		// as long as _choiceValue.
		int idx = 0;
		foreach(var val in _choiceValue){
			if (val != _currectValue[idx]){
				return false;
			}
			idx++;
		}
		return true;
	}


    //イベントエディタにて設定します
    public void TouchDial(GameObject obj)
	{
		// The dial's GameObject name must parse as an int; it is also the 1-based slot used later
		// in FinishAnimCallBack.
		int idx = int.Parse(obj.name);
		Debug.Log("touch dial index:" + idx);
		Animator dialAnim = obj.GetComponent<Animator>();
        //オーディオ再生
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day4_1", 0f);

		// Steps 0→3→6→9→0, and any other value falls through to 0. Example: a dial at 6 is set to
		// 9.
		int dir = 0;
		if (dialAnim.GetInteger("direction") == 0)
			dir = 3;
		else if (dialAnim.GetInteger("direction") == 3)
			dir = 6;
		else if (dialAnim.GetInteger("direction") == 6)
			dir = 9;
		else if (dialAnim.GetInteger("direction") == 9)
			dir = 0;

		dialAnim.SetInteger("direction", dir);

		// The button stays off until FinishAnimCallBack re-enables it, so a dial can't be turned
		// again mid-animation.
		obj.GetComponent<UnityEngine.UI.Button>().enabled = false;

	}

    /// <summary>
    /// Finish animation
    /// </summary>
    /// <param name="obj">Object.</param>
    public void FinishAnimCallBack(GameObject obj)
	{
		int idx = int.Parse(obj.name);
		Animator dialAnim = obj.GetComponent<Animator>();
		obj.GetComponent<UnityEngine.UI.Button>().enabled = true;

		// Reads the value TouchDial set. Example: dial "2" turned to 9 stores _choiceValue[1] = 9,
		// then the whole answer is checked.
		int direction = dialAnim.GetInteger("direction");

		SetChoiceNo(idx, direction);

		if (JudgeChoiceAnswer()){
			ClearThisEvent();
		}
	}

    public void ClearThisEvent()
	{
		_mmc.umView.DispBlockLayer();
		var eveData = ExcelDataController.GetInstance().GetEventDataByEtc(401, 3, 1);
		// FinishThisEvent runs when this dialog closes, and it removes the block layer shown just
		// above.
		_mmc.umView.DispMsgDialog(eveData.msg, "2D", FinishThisEvent);

		_drawerObj.GetComponent<TapTargetObjectView>()._isTmp = true;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_4", 0f);
	}

	public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		_animScript.SetBool("isClosed", true);
		//ターミナライベントの呼び出し
		_mmc.emc.StartTerrorEvent(402, null);
	}


}
