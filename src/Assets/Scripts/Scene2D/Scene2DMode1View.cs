/*
 * Runs a delayed scare and a scripted dialogue chain for terror event 804. Start schedules
 * StartGhost three seconds after the view starts, and OnDestroy disposes that subscription so it
 * cannot fire once the view is gone. StartEvent fetches the row for the current _nowOrder, and
 * text_next rows hand NextEvent to the dialog as its callback. NextEvent raises the order and
 * calls StartEvent again, so the chain walks the rows until a lookup returns null.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using ExcelGameData;
using UniRx;

/** シーン：モード１のスクリプト **/
public class Scene2DMode1View : Scene2DModeView {
    [SerializeField]
    private int _nowOrder = 0;
    [SerializeField]
    GameObject _ghostObj;
    [SerializeField]
    int _terrorId;

    TerrorEventList _terrorEvent = new TerrorEventList();
    IDisposable _ghostDelay;
    
    protected override void Awake ()
    {
        base.Awake();
        // Awake replaces the serialized value, so the dialogue always starts at row 1.
        _nowOrder = 1;
    }

    protected override void Start ()
    {
        base.Start();
        // Replaces whatever id was set in the inspector; StartGhost and StartEvent both look up
        // data by this value.
        _terrorId = 804;
        _ghostDelay = Observable.Return (this.transform.position)
            .Delay (TimeSpan.FromMilliseconds (3000))
            .Subscribe (_ => {
            StartGhost ();
        });
    }
    
    void OnDestroy ()
    {
        if (null != _ghostDelay) _ghostDelay.Dispose();
    }

    /** シーンで使う２Ｄ画像の作成（未使用） **/
    public void InitDisp(int sceneId)
    {
          
    }

    public void NextEvent()
    {
        _nowOrder++;

        Debug.Log("Next Event :" + _nowOrder);

        StartEvent();
    }

    /**********************
        *****Event Control *****
    ***********************/
    public void StartEvent()
    {
        _terrorEvent = ExcelDataController.GetInstance().GetTerrorEventByEventId(_terrorId, _nowOrder);

        // A null row means the order has run past the last row for this id, which ends the event.
        if (_terrorEvent == null)
        {
            FinishThisEvent();
            return;
        }

        Debug.Log("eveData action:" + _terrorEvent.action);

        PlaySoundAndVibTerrorEvent(_terrorEvent);

        // 会話終わったら次へ
        if (_terrorEvent.action.Equals("text_next"))
        {
            _mmc.umView.DispBlockLayer();
            _mmc.umView.DispMsgDialog(_terrorEvent.parameter,"3D", NextEvent);
        }
        // 会話続く
        else if (_terrorEvent.action.Equals("text"))
        {
            // No callback is passed here, so the chain rests on this row until something else
            // calls NextEvent or StartEvent.
            _mmc.umView.DispMsgDialog(_terrorEvent.parameter,"2D");

        }
    }
    
    /****************
    * GHOST control *
    *****************/
    private void StartGhost(){

        //// DBでイベント終了済みの場合はエフェクトを起動しない
        if (PlayerDataController.GetInstance().GetTerrorEffectData(_terrorId))
        {
            return;
        }
        
        PlayerDataController.GetInstance().SetTerrorEffectData(_terrorId);
        
        // ホラー音：ドクロみたいなの

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_15");
        
        _ghostObj.SetActive(true);
    }

    private void StopGhost(){
        _ghostObj.SetActive(false);
    }
    
    public void FinishThisEvent()
    {
        // Removes the block layer and clears the dialog finish callback.
        _mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
    }

    /// <summary>
    /// Hides the ghost and re-runs the current row rather than advancing to the next one.
    /// </summary>
    public void FinishAnimCallBack(GameObject obj){
        Debug.Log("Finish :" + obj.name);

        //// ホラーエフェクト終了
        StopGhost();

        StartEvent ();
    }
}
