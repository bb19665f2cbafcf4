/*
 * Runs a safe-box combination puzzle whose digit buttons each cycle from 0 to 9 and show a
 * matching sprite from the safe atlas. Before the lighter milestone the buttons are disabled and
 * the first row of this scene's list 3 is shown as a message. When every digit matches
 * _currectValue, the buttons and the close button are disabled, and SuccessPuzzle walks list
 * 302/4. The chain advances through NextEvent from dialogs and from the file popup until the list
 * runs out and the view closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine.UI;
using ExcelGameData;

/** シーン：モード３０２（桐の箱）のスクリプト **/
public class Scene2DMode302View : Scene2DModeView {
    [SerializeField]
    private GameObject _btnGroup;
    
    Sprite[] _thisSceneSprites;

    [SerializeField]
    private int _nowOrder;
    [SerializeField]
    private List<int> _choiceValue = new List<int>();
    [SerializeField]
    private List<int> _currectValue = new List<int>();
	

    protected override void Awake ()
    {
        base.Awake();

         
        _thisSceneSprites = Resources.LoadAll<Sprite>("Atlas/EventHallSafeBoxAtlas");
        _nowOrder = 1;
    }

    protected override void Start ()
    {
        base.Start();
    }
   
    /** シーンで使われる２Ｄ画像の作成 **/
    public void InitDisp (int sceneId) {
        if (Define.PROGRESS_THIRD_USE_LIGHTER > PlayerDataController.GetInstance().storyProgress)
        {

            // Disabling the Button components rather than the objects keeps the dial visible but
            // not tappable.
            foreach (Transform child in _btnGroup.transform)
            {
                child.gameObject.GetComponent<Button>().enabled = false;
            }

            List<EventList> eList = ExcelDataController.GetInstance().GetEventListByEventId(sceneId, 3);
            // Reads row 0 directly, so the list for this scene id must not be empty; no callback
            // is passed.
            _mmc.umView.DispMsgDialog(eList[0].msg,"2D");
        }
    }
    
    private bool JudgeChoiceAnswer(){
        int i = 0;
        foreach (int val in _choiceValue) {
            if (val != _currectValue [i]) {
                return false;
            }
            i++;
        }
        return true;
    }
    
    public void PressChoiceBtn(GameObject obj){
        // Button names are 1-based digit numbers, and since nothing in this class adds entries to
        // _choiceValue, it must already hold one entry per button.
        int i = int.Parse (obj.name);
        
        int nowNo = _choiceValue [i - 1];
        
        // Counts upward only: 9 wraps to 0, e.g. 8 → 9 → 0 → 1.
        if (9 <= nowNo) {
            nowNo = 0;
        } else {
            nowNo++;
        }
        
        // Sprites are named safe_0 to safe_9 by digit, and the sprite changes before the value is
        // stored below.
        obj.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, (Sprite sprite) =>
            sprite.name.Equals("safe_" + nowNo));

        //BGMでガチャガチャ音
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_3");

        _choiceValue [i - 1] = nowNo;
        
        if (this.JudgeChoiceAnswer ()) {
            _closeButton.SetActive (false);
            Debug.Log("success");
            //次へ音：しーん
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_4");
            foreach (Transform child in _btnGroup.transform)
            {
                child.gameObject.GetComponent<Button>().enabled = false;
            }
            
            this.SuccessPuzzle ();
          
        }

    }
    
    public void NextEvent(){
        
        _nowOrder++;
        
        Debug.Log("Next Event :" + _nowOrder);

        this.SuccessPuzzle ();
    }
    
    public void SuccessPuzzle(){
        
        List<EventList> eList = ExcelDataController.GetInstance().GetEventListByEventId(302, 4);
        
        // Ends once _nowOrder is one past the last row.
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
        }
        else if (eveData.action.Equals("text"))
        {
            
        }
        // アーカイブの取得
        else if (eveData.action.Equals("get_archive"))
        {
            GameObject gobj = _mmc.GetPopupFactory().CreatePopupGetFile();
            gobj.transform.SetParent (_mmc.canvasMainPopup.transform, false);
            gobj.transform.localPosition = new Vector3 (0, 0, 0);
			FileInfo aInfo = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_DEAD_BODY);
            // The popup receives NextEvent, so the chain continues only when the popup invokes it.
            gobj.GetComponent<PopupGetFileView>().InitDisp(aInfo, NextEvent);

            // Progress is recorded when the popup is created, before NextEvent runs.
            _mmc.UpdateStoryProgress(Define.PROGRESS_THIRD_OPEN_SAFE_BOX);
        }
        // アイテムの取得
        else if (eveData.action.Equals("get_item"))
        { 
        }
    }
    
    public void FinishThisEvent()
    {
        _mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
        
        _animScript.SetBool("isClosed", true);
    }
}
