/*
 * Handles lighting a candle with the lighter. The fire button picks an event list from story
 * progress, whether the candle is already lit and whether the lighter is equipped. Lighting starts
 * a ghost, an animator and two coroutines started by name. A one-second countdown hides the close
 * button near the end, then records progress and calls StopFireAction, while a 0.1-second step
 * lowers the candle group. StopFireAction sets the scene to its burnt-out state and plays list 5,
 * and closing the view while the candle burns and before the ghost is stopped schedules terror
 * event 301.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ExcelGameData;
using UniRx;

/** シーン：モード３０１（ロウソクを灯す）のスクリプト **/
public class Scene2DMode301View : Scene2DModeView {
    /// <summary>
    /// Loaded in Awake; sprites are looked up in it by name, and Array.Find yields null when no
    /// name matches.
    /// </summary>
    Sprite[] _thisSceneSprites;
    
    [SerializeField]
    private int _nowOrder = 0;
    [SerializeField]
    GameObject _fireBtn;
    [SerializeField]
    private GameObject _candleGrp;
    [SerializeField]
    GameObject _stick;
    [SerializeField]
    bool _isFired = false;
    [SerializeField]
    Animator _fireAnim;
    [SerializeField]
    GameObject _ghostObj;
    [SerializeField]
    bool _gLookAtSts = false;
    /// <summary>
    /// Seconds of burn remaining; each countdown tick subtracts 1.
    /// </summary>
    [SerializeField]
    float _turnOffCnt = 10.0f;

    private List<EventList> _eList = new List<EventList> ();
    
    protected override void Awake ()
    {
        base.Awake();
        _thisSceneSprites = Resources.LoadAll<Sprite>("Atlas/EventHallCandleAtlas");
        // Awake resets these serialized fields, so each opening starts unlit at row 1.
        _nowOrder = 1;

        _isFired = false;
        _gLookAtSts = false;
    }

    protected override void Start ()
    {
        base.Start();
    }
    
    /** シーンで使われる２Ｄ画像の作成 **/
    public void InitDisp(int sceneId)
    {
        Debug.Log ("scene 301  init ");
        // Below the lighter milestone the unlit candle_1 art is shown; at or past it the stick and
        // candle are hidden and candle_2 art is shown.
        if (Define.PROGRESS_THIRD_USE_LIGHTER > PlayerDataController.GetInstance().storyProgress)
        {
            _fireBtn.SetActive(true);
            backGround2D.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, (Sprite sprite) =>
                sprite.name.Equals("candle_1"));
        }
        else
        {
            _fireBtn.SetActive(true);
            _stick.SetActive(false);
            _candleGrp.transform.FindChild ("Candle").gameObject.SetActive (false);
            backGround2D.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, (Sprite sprite) =>
                sprite.name.Equals("candle_2"));
        }
    }

    /** 火起こしボタンタップ **/
    public void PressFireBtn()
    {
        // Already lit gives list 4, an equipped lighter gives list 3 and lights the candle, and
        // anything else gives list 2; once progress reaches the lighter milestone the list is 6.
        if (Define.PROGRESS_THIRD_USE_LIGHTER > PlayerDataController.GetInstance().storyProgress) {
            if (_isFired) {
                _eList = ExcelDataController.GetInstance().GetEventListByEventId(301, 4);
            } else {
                if (_equipItem == Define.ITEM_LIGHTER) {
                    _eList = ExcelDataController.GetInstance().GetEventListByEventId(301, 3);
                    StartFireAction ();
                }else {
                        _eList = ExcelDataController.GetInstance().GetEventListByEventId(301, 2);
                    }
            }
        } else {
            _eList = ExcelDataController.GetInstance().GetEventListByEventId(301, 6);
        }
        
        // Each press replays the chosen list from its first row.
        _nowOrder = 1;
        StartEvent ();
    }

    /***********
	 * イベント進行コントロール
	 ***********/
    public void NextEvent()
    {
        _nowOrder++;

        Debug.Log("Next Event :" + _nowOrder);

        StartEvent();
    }
    
    /// <summary>
    /// Starts the event.
    /// </summary>
    public void StartEvent()
    {
        Debug.Log("eList Cont:" + _eList.Count);

        // An empty list ends at once, since a Count of 0 equals 1 - 1.
        if (_eList.Count == _nowOrder - 1) {
            FinishThisEvent ();
            return;
        }

        EventList eveData = _eList[_nowOrder - 1];

        Debug.Log("eveData action:" + eveData.action);

        // 会話終わったら次へ
        if (eveData.action.Equals("text_next"))
        {
            _mmc.umView.DispBlockLayer();
            _mmc.umView.DispMsgDialog(eveData.msg,"2D",NextEvent);
        }
            // 会話続く
        else if (eveData.action.Equals("text"))
        {
            // Rows without a callback, including the empty get_archive and get_item branches,
            // leave the chain resting on that row.
            _mmc.umView.DispMsgDialog(eveData.msg,"2D");
        }
        // アーカイブの取得
        else if (eveData.action.Equals("get_archive"))
        {
        }
        // アイテムの取得
        else if (eveData.action.Equals("get_item"))
        { 
        }
    }
    
    /***********************
    * アニメ管理のスクリプト *
    ************************/

    private void StartFireAction(){
        Debug.Log ("Start Turn On fire ");
        _fireBtn.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, (Sprite sprite) =>
            sprite.name.Equals("candle_fire_1"));
        
        _fireBtn.GetComponent<Image>().color = new Color(1f,1f,1f,1f);

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day3_8");
        _isFired = true;
        _fireAnim.enabled = true;
        // Both are started by name so that StopCoroutine with the same string can stop them later.
        StartCoroutine("CoroutineFireCountDown",1f);
        StartCoroutine("CoroutineCandleResize",0.1f);

        //// ホラー表現開始
        StartGhost();
    }
    private void StopFireAction(){
        _candleGrp.SetActive (false);
        _stick.SetActive (false);
        _eList = ExcelDataController.GetInstance().GetEventListByEventId(301, 5);
        _nowOrder = 1;
        StartEvent ();
        backGround2D.GetComponent<Image>().sprite = Array.Find(_thisSceneSprites, (Sprite sprite) =>
            sprite.name.Equals("candle_2"));
        _isFired = false;
        _fireAnim.enabled = false;
        // Removes the lit-candle object from the hall room when one is present.
        if (null != _mmc.roomObjList[Define.ROOM_HALL].transform.FindChild("RoomObject_301")) {
            GameObject.Destroy (_mmc.roomObjList [Define.ROOM_HALL].transform.FindChild ("RoomObject_301").gameObject);
        }
        StopCoroutine ("CoroutineCandleResize");

        //// ホラー表現終了
        StopGhost();
    }
    
    /****************
    * GHOST control *
    *****************/
    
    private void StartGhost(){

        //// DBでイベント終了済みの場合はエフェクトを起動しない
        if (PlayerDataController.GetInstance().GetTerrorEffectData(301))
        {
            return;
        }
        _ghostObj.SetActive (true);
    }
    
    private void StopGhost(){
        // Marks the ghost as stopped, so ClickCloseButton no longer schedules the delayed terror
        // event.
        _gLookAtSts = true;
        _ghostObj.SetActive (false);
    }
        
    /// <summary>
    /// Finishs the event.
    /// イベント終了した場合に呼ばれるメソッド
    /// </summary>
    public void FinishThisEvent()
    {
        _mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
        
        _animScript.SetBool("isClosed",true);
    }
    
    private IEnumerator CoroutineFireCountDown(float t)
    {
        while(true)
        {
            yield return new WaitForSeconds(t);
            _turnOffCnt -= 1;
            
            //// 火が燃えている音
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day3_3");
            
            // With the default of 10, the close button hides after the 7th tick (count 3), and the
            // burn ends on the 10th tick (count 0).
            if(3 >= _turnOffCnt) {
                _closeButton.SetActive (false);
            }
            if(0 >= _turnOffCnt) {
                StopCoroutine ("CoroutineFireCountDown");
                // Progress is recorded before StopFireAction starts its list-5 dialog.
                _mmc.UpdateStoryProgress (Define.PROGRESS_THIRD_USE_LIGHTER);
                StopFireAction ();
            }
        }
    }
    private IEnumerator CoroutineCandleResize(float t){
        while(true){
            yield return new WaitForSeconds(t);
            // Lowers the candle group one unit per tick and stops once y is -100 or lower;
            // starting from a y of 0, that takes 100 ticks, about ten seconds.
            float offset = _candleGrp.transform.localPosition.y - 1;
            _candleGrp.transform.localPosition = new Vector3(_candleGrp.transform.localPosition.x,offset,_candleGrp.transform.localPosition.z);
            if(-100 >= _candleGrp.transform.localPosition.y){
                StopCoroutine("CoroutineCandleResize");
            }
        }
    }

    /******* 閉じるボタンタップ **********/
    public override void ClickCloseButton()
    {
        base.ClickCloseButton();

        Debug.Log("click close btn");
        
        // Disabling the Button component stops any further taps from registering.
        _closeButton.GetComponent<Button>().enabled = false;

        // Terror event 301 is scheduled after 1500 only when its flag is unset, the ghost was
        // never stopped and the candle is still burning.
        if (!PlayerDataController.GetInstance().GetTerrorEffectData(301) && (!_gLookAtSts) && (_isFired))
        {
            _mmc.emc.StartTerrorEventDelay(301, 1500f, null);
        }
    }
 }
