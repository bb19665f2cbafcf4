/*
 * Drives a three-digit dial lock in which each digit has up and down buttons, and every change is
 * compared with the expected digits in _currectValue. Once all digits match, the buttons hide, a
 * text object appears and SuccessPuzzle begins stepping through event list 203/3. NextEvent is the
 * dialog callback that advances _nowOrder until the list is exhausted and FinishThisEvent closes
 * the view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ExcelGameData;
using UniRx;


/** シーン：チャレンジルーム（ダイヤル数字あわせ）のスクリプト **/
public class Scene2DMode203View : Scene2DModeView {
    [SerializeField]
    private GameObject _btnGroup;
    [SerializeField]
    private GameObject _terrorText;
    [SerializeField]
    private List<int> _choiceValue = new List<int>();
    [SerializeField]
    private List<int> _currectValue = new List<int>();
    
    private int _nowOrder = 1;
    
    protected override void Awake(){
        base.Awake();
        
        // Appends one zero per dial so the dials start at 000; these entries are added on top of
        // any already set in the inspector.
        for(int j = 0;j < 3;j++){
            _choiceValue.Add(0);
        }
    }

    protected override void Start ()
    {
        base.Start();
    }
       
    /** シーンで使う２Ｄ画像の作成（未使用） **/
    public void InitDisp(int sceneId)
    {
    }
    
    private bool JudgeChoiceAnswer(){
        int i = 0;
        foreach (int val in _choiceValue) {
            // Indexes _currectValue at the same position, so it must hold at least as many entries
            // as _choiceValue.
            if (val != _currectValue [i]) {
                return false;
            }
            i++;
        }
        return true;
    }
    
    /** UPボタンタップ **/
    public void PressUpBtn(GameObject obj)
    {
        // The button's GameObject name is its 1-based dial number, e.g. "2" selects
        // _choiceValue[1].
        int i = int.Parse (obj.name);

        int nowNo = _choiceValue [i - 1];

        // Wraps upward: 9 becomes 0, and any other digit goes up by one.
        if (9 <= nowNo) {
            nowNo = 0;
        }else{
            nowNo++;
        }

        CommitBtn (obj,i, nowNo);
    }
    
    /** DOWNボタンタップ **/
    public void PressDownBtn(GameObject obj)
    {
        int i = int.Parse (obj.name);

        int nowNo = _choiceValue [i - 1];
        
        // Wraps downward: 0 becomes 9, and any other digit goes down by one.
        if (0 >= nowNo) {
            nowNo = 9;
        }else{
            nowNo--;
        }

        CommitBtn (obj,i, nowNo);
    }

    private void CommitBtn(GameObject obj,int sel,int value){

        _choiceValue [sel - 1] = value;
        
        // The pressed button object must itself carry the Text that shows the digit, which is
        // drawn in full-width form.
        obj.GetComponent<Text>().text = Common.ConvertToFullWidth(value.ToString());
        
        //// スぺシャル　ガチャキュロ音
        
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_3");
        
        if (this.JudgeChoiceAnswer()) {
            Debug.Log("all right");
            // 次へ音：しーん
            
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_4");
            
            _btnGroup.SetActive(false);
            _terrorText.SetActive(true);
            this.SuccessPuzzle ();
        }
    }
    
    public void NextEvent(){
        
        _nowOrder++;

        Debug.Log("Next Event :" + _nowOrder);

        this.SuccessPuzzle ();
    }
    
    /********************************
	 *** イベント進行コントロール ***
	 ********************************/
    public void SuccessPuzzle()
    {
        List<EventList> eList = ExcelDataController.GetInstance().GetEventListByEventId (203, 3);
        
        // With N rows, _nowOrder reaches N + 1 after the last row, and that equality ends the
        // event.
        if (eList.Count == _nowOrder - 1) {
            FinishThisEvent ();
            return;
        }
        
        EventList eveData = eList [_nowOrder - 1];
        

        Debug.Log("eveData action:" + eveData.action);

        // 会話終わったら次へ
        if (eveData.action.Equals("text_next"))
        {
            _mmc.umView.DispBlockLayer();
            _mmc.umView.DispMsgDialog(eveData.msg,"2D",NextEvent);
            // This runs on every text_next row, not only the first one.
            _mmc.UpdateStoryProgress(Define.PROGRESS_SEVENTH_CLEAR_LIVING_PUZZLE);
        }
        // 会話続く
        else if (eveData.action.Equals("text"))
        {

        }
        else if (eveData.action.Equals("get_item")) { 
        }
    }
    
    public void FinishThisEvent()
    {
        _mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;

        _animScript.SetBool("isClosed",true);
    }
}
