/*
 * Routes player taps and scripted horror sequences to their effects. TouchEvent (3D) and
 * TouchEvent2d look up a tap record for the tapped object and the current day, then branch on its
 * event type to show dialogs, open 2D scenes, attach event components, award magatama or start a
 * terror event. A terror event is a numbered run of steps: StartTerrorEvent loads the step for
 * _nowOrder, performs its action, and then either advances at once through NextTerrorEvent or
 * leaves the advance to a callback, a delay or another view. _terrorEvent, _sensorObj and
 * _nowOrder carry the running sequence from step to step, and StopTerrorEvent or ResetTerrorEvent
 * returns them to their idle values. While a sequence runs, PlayerDataController's pauseSts is
 * true and a block layer covers the UI.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using UnityStandardAssets.Characters.FirstPerson;
using ExcelGameData;

/// <summary>
///  イベント管理コントローラ.
/// </summary>
public class EventManageController : MonoBehaviour
{
    public enum EventKbn { enter_main_room = 0 }
    /// <summary>
    /// main manage controller 
    /// </summary>
    public MainManageController mmc;

    /// <summary>
    /// 恐怖イベント情報
    /// </summary>
    [SerializeField]
    TerrorEventList _terrorEvent;

    /// <summary>
    /// センサーオブジェクト（会話から恐怖イベントに飛んだときのみ非NULL）
    /// </summary>
    [SerializeField]
    GameObject _sensorObj;

    /// <summary>
    /// 連続イベント用の順番保持
    /// </summary>
    [SerializeField]
    int _nowOrder;

    /// <summary>
    ///  カメラオブジェクト
    /// </summary>
    [SerializeField]
    Camera _cameraObj;

    /// <summary>
    /// FPSスクリプトオブジェクト
    /// </summary>
    [SerializeField]
    FirstPersonControllerEx _fpsScript;

    void Awake(){
    }

    // Use this for initialization
    void Start ()
    {
        // Inspector values are overwritten here, so the controller always starts with no running
        // sequence and with order 1.
        _terrorEvent = null;
        _sensorObj  = null;
        _nowOrder   = 1;
        // Requires a scene object at the path Player/FirstPersonCharacter, and requires mmc to be
        // assigned before Start runs, because mmc.player is read on the next line.
        _cameraObj  = GameObject.Find("Player/FirstPersonCharacter").gameObject.GetComponent<Camera>();
        _fpsScript  = mmc.player.GetComponent<FirstPersonControllerEx>();
        // The doll is placed once at startup. StartCreateJapanDoll itself decides whether it
        // should appear at all.
        StartCreateJapanDoll(); 
    }

    // バックグラウンドとフォアグラウンドの切り替え
    void OnApplicationPause (bool pauseStatus){
        // Nothing happens on resume. Data is saved only when the app goes to the background
        // (pauseStatus true).
        if(!pauseStatus){

        }
        else{
            SaveLoadController.GetInstance().NoDeleteDataSave();
        }
    }

    /// <summary>
    /// 朝起きてリビングに来た時の演出
    /// </summary>
    public void StartWakeUpMsgStart(){

        // Setting wakeUp to true is what later lets the wake-up clock tap in TouchEvent open the
        // wake-up confirmation popup instead of only a message.
        if(PlayerDataController.GetInstance().wakeUp == false){
            PlayerDataController.GetInstance().wakeUp = true;
        }

        string dialogMode = string.Empty;
        // A child under canvasScene2d means a 2D scene is open (TouchEvent's GOTO_2D case parents
        // scenes there), so the dialog is shown in 2D style. Otherwise it uses the 3D style.
        if(mmc.canvasScene2d.transform.childCount != 0){
            dialogMode = "2D";
        }
        else{
            dialogMode = "3D";
        }
        Debug.Log("dialog mode : " +dialogMode);

        // The message, callback and sound are skipped while an object named SceneEndOfDay exists.
        // wakeUp has already been set above either way.
        if(GameObject.Find ("SceneEndOfDay") ==  null){
            mmc.canvasUI.GetComponent<UIManageView>().DispMsgDialog("玄関の方から目覚ましが鳴っている…",dialogMode,WakeUpMsgCallBack);

            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_22");
        }
    }

    // 起床選択メッセージコールバック
    public void WakeUpMsgCallBack(){

        // The wake-up tutorial popup is shown only once. After its tutorial flag is recorded, this
        // callback does nothing.
        if(PlayerDataController.GetInstance().GetTutorialData(Define.TYPE_TUTORIAL_WAKEUP) == true){
            return;
        }
        mmc.umView.DispTutorialPopup(Define.TYPE_TUTORIAL_WAKEUP);
    }

    /// <summary>
    ///  死より呪われし至りの者ゲームオブジェクト生成
    /// </summary>
    public void StartCreateJapanDoll(){
        // Flag 999 is the flag that the JAPAN_DOLL tap case in TouchEvent sets. Once the doll has
        // been found, it is never spawned again.
        if(PlayerDataController.GetInstance().GetTerrorEffectData(999) == true){ //非表示になってたらリターン
            return;
        }

        // Any existing object named JapanDoll is removed first, so calling this again moves the
        // doll rather than adding a second one.
        if(GameObject.Find("JapanDoll") != null){ 
            Destroy(GameObject.Find("JapanDoll").gameObject);
        }

        var japanDoll   = mmc.GetCharaFactory().CreateJapanDollObj();
        // The spawn point comes from a random entry. Its roomId indexes mmc.roomObjList, and pos
        // is used as a local position inside that room.
        var dollPos     = ExcelDataController.GetInstance().GetDollPosByRandom();
        japanDoll.transform.SetParent(mmc.roomObjList[dollPos.roomId].transform,false);
        japanDoll.transform.localPosition  = dollPos.pos;

        if(PlayerDataController.GetInstance().sceneSt == 2){  //寝てる状況の場合は当選ファイルは出さない
        }
    }

    /// <summary>
    /// 3Dモードのタッチイベント
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void TouchEvent(int objId , GameObject obj = null){

        //現状況においてのタップ情報を取得する
        var tapEvent = ExcelDataController.GetInstance().GetTapEvent(objId,PlayerDataController.GetInstance().daysData);
        // Objects with no tap record for the current day do nothing, and no sound plays for them.
        if(tapEvent == null){
            return;
        }
        if(obj != null){
            Debug.Log("tap obj :"+ obj.name + "tap info  :" + objId + " event_type " + tapEvent.eventType);
        }
        else{
            Debug.Log("tap info  :" + objId + " event_type " + tapEvent.eventType);
        }

        // タップ時のSE再生
        if(!tapEvent.se.Equals("none")){
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(tapEvent.se);
        }
            
        switch (tapEvent.eventType){
        case Define.TYPE_TAP_EVENT_MSG: //ダイアログ
            Debug.Log("hoge hoge :" + tapEvent.place);
            mmc.umView.DispMsgDialog(tapEvent.msg,"3D");

            break;
        case Define.TYPE_TAP_EVENT_MSG_TUTO://チュートリアルのスワイプに関係あるオブジェクト特別対応
            
            // Expects the move-and-camera tutorial popup to be open. The tap closes it through its
            // close button handler.
            var tuto = GameObject.Find("PopupTutorialMoveAndCamera").gameObject.GetComponent<PopupTutorialMoveAndCameraView>();
            tuto.ClickCloseButton();
            
            break;
        case Define.TYPE_TAP_EVENT_GOTO_2D: //画面遷移
            int sceneId    = tapEvent.eventId;
            Debug.Log("sceneId :" + sceneId);
            // 情報を取得する
            var scene =ExcelDataController.GetInstance().GetScene2dInfo(sceneId,PlayerDataController.GetInstance().daysData);
            // If no 2D scene entry exists for this id and day, nothing is created.
            if(scene == null){
                return;
            }

            var scene2d = mmc.GetScene2dFactory().CreateScene2d(scene.prefabName,PlayerDataController.GetInstance().daysData);
            // Parenting to canvasScene2d with worldPositionStays false keeps the prefab's own
            // layout. The child count of this canvas is also what selects 2D dialog style in
            // StartWakeUpMsgStart.
            scene2d.transform.SetParent(mmc.canvasScene2d.transform,false);
            scene2d.transform.localPosition = new Vector3(0, 0, 0);
            scene2d.GetComponent<Scene2DModeView>().InitDisp(scene.sceneId);
            break;
            
        case Define.TYPE_TAP_EVENT_EVENT_LIST: //他フレームイベント
            int originalPrefabId  = tapEvent.eventId;
            Debug.Log("eventId :" + originalPrefabId);
            // This case and the terror case need the tapped object. Calls without obj stop here.
            if(obj == null){
                return;
            }
            // The component type is resolved by name, e.g. eventId 12 gives "Event12View". If the
            // object already has it, a repeated tap does not add a duplicate.
            if(obj.GetComponent(System.Type.GetType("Event"+ originalPrefabId.ToString() + "View")) != null){
                return;
            }
            obj.AddComponent(System.Type.GetType("Event"+originalPrefabId.ToString()+ "View"));
            break;
        case Define.TYPE_TAP_EVENT_TERROR: //恐怖イベント発動エリア
            int e_id = tapEvent.eventId;
            if(obj == null){
                return;
            }
            Debug.Log("Player Enter terror event:" + e_id);
            // Only order 1 of the terror event is loaded here, to read its trigger percent.
            var tarTeEvent=ExcelDataController.GetInstance().GetTerrorEventByEventId(e_id,1);
            if(tarTeEvent == null){
                return;
            }
            Debug.Log("terror percent :" + tarTeEvent.percent + " effect :" + PlayerDataController.GetInstance().GetTerrorEffectData(e_id));
            // At 100 percent the event runs only while its effect flag is unset. StartTerrorEvent
            // sets that flag when the last step is reached, so the event fires on the first visit
            // only.
            if(tarTeEvent.percent == 100){  
                //１００％のイベントは初回のみ発動
                if(PlayerDataController.GetInstance().GetTerrorEffectData(e_id) == false){
                    StartTerrorEvent(e_id,obj);  
                }
            }
            else{
                // The integer Range(1,101) yields 1 to 100. With percent 30, rolls 1 to 30 fire
                // (30 in 100). A percent of 0 never fires, and these events can fire again on
                // later taps.
                int ramdam = UnityEngine.Random.Range(1,101);
                if(tarTeEvent.percent >= ramdam){
                    StartTerrorEvent(e_id,obj);
                }
            }
            break;
        case Define.TYPE_TAP_EVENT_JAPAN_DOLL:
            // Hides the doll by animation and sets flag 999, which stops StartCreateJapanDoll from
            // spawning it again.
            obj.GetComponent<Animator>().SetBool("isHide",true);
            PlayerDataController.GetInstance().SetTerrorEffectData(999); 
            PlayerDataController.GetInstance().SetResultReachData(17);
            AchieveManageController.GetInstance().SubmitAchievement(14);
            break;
        case Define.TYPE_TAP_EVENT_MAGATAMA: //勾玉GET
                
            var magId    = tapEvent.eventId;
            // Each magatama id pays out once. The flag is set before the count is raised, so a
            // second tap returns here.
            if(PlayerDataController.GetInstance().GetFreeMagatamaGetData(magId) == true){
                return;
            }
            PlayerDataController.GetInstance().SetFreeMagatamaGetData(magId);
            PlayerDataController.GetInstance().PlusMagCount(1,1);
            mmc.umView.InitMagCount();
            // Converts the tapped object's world position to screen pixels, so the popup appears
            // where the magatama was on screen.
            var pos      = Camera.main.WorldToScreenPoint(obj.transform.position);
            Debug.Log("tarPoint :" + pos);

            var popupGetMagatama = mmc.GetPopupFactory().CreateGetMagatama();
            popupGetMagatama.transform.SetParent(mmc.canvasMainPopup.transform,false);
            popupGetMagatama.transform.position = pos;

            // 鐚の勾玉
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_6");

            break;
        case Define.TYPE_TAP_EVENT_ACHIEVE:
            AchieveManageController.GetInstance().SubmitAchievement(tapEvent.eventId);
            break;
        case Define.TYPE_TAP_EVENT_LINK_MUEITOU:
            var popupLinkConfirmObj   = mmc.GetPopupFactory().CreatePopupLinkConfirm();
            popupLinkConfirmObj.transform.SetParent(mmc.canvasMainPopup.transform, false);
            popupLinkConfirmObj.transform.localPosition   = new Vector3(0, 0, 0);
            // The fixed title is shown with tapEvent.msg as the second InitDisp argument.
            var title   = "古びた病院の写真だ\n近づいてよく見ますか？";

            popupLinkConfirmObj.GetComponent<PopupConfirmLinkView>().InitDisp(title,tapEvent.msg);
            break;
        case Define.TYPE_TAP_EVENT_AD_INTER:
            AdfurikunManageController.GetInstance().ShowAdfurikunInterAd(tapEvent.eventId);
            break;
        case Define.TYPE_TAP_EVENT_WAKEUP_CLOCK:
            // Before the wake-up scene has run (StartWakeUpMsgStart sets wakeUp), the clock shows
            // only its message.
            if(PlayerDataController.GetInstance().wakeUp == false){
                mmc.umView.DispMsgDialog(tapEvent.msg,"3D");

                return; 
            }

            var popupConfirmWakeUpObj   = mmc.GetPopupFactory().CreatePopupConfirmWakeUp();
            popupConfirmWakeUpObj.transform.SetParent(mmc.canvasMainPopup.transform, false);
            popupConfirmWakeUpObj.transform.localPosition   = new Vector3(0, 0, 0);
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 2Dモードのタッチイベント
    /// </summary>
    public void TouchEvent2d(int sId , int objId){
        
        //現状況においてのタップ情報を取得する
        var tapEvent = ExcelDataController.GetInstance().GetTapEvent2D(sId, objId,PlayerDataController.GetInstance().daysData);
        // Same lookup as TouchEvent, but keyed by the 2D scene id as well as the object id.
        if(tapEvent == null){
            return;
        }
        Debug.Log("tap info  :" + objId + " event_type " + tapEvent.eventType);
        switch (tapEvent.eventType){
        case Define.TYPE_TAP_EVENT_2D_MSG: //ダイアログ
            Debug.Log("hoge hoge :" + tapEvent.place);
            mmc.umView.DispMsgDialog(tapEvent.msg,"2D");

            break;
        case Define.TYPE_TAP_EVENT_2D_ITEM: //アイテム取得
            var popupGetItemObj       = mmc.GetPopupFactory().CreatePopupGetItem();
            popupGetItemObj.transform.SetParent(mmc.canvasMainPopup.transform, false);
            popupGetItemObj.transform.localPosition = new Vector3(0, 0, 0);

            // The popup is created and centred before its content is loaded from the item table by
            // eventId. The file case below follows the same order.
            var itemInfoObj     = ExcelDataController.GetInstance().GetItemByItemId(tapEvent.eventId);
            popupGetItemObj.GetComponent<PopupGetItemView>().InitDisp(itemInfoObj, null);
                  
            break;
        case Define.TYPE_TAP_EVENT_2D_ARCHIVE: //ファイル取得
            var popupGetFileObj       = mmc.GetPopupFactory().CreatePopupGetFile();
            popupGetFileObj.transform.SetParent(mmc.canvasMainPopup.transform, false);
            popupGetFileObj.transform.localPosition = new Vector3(0, 0, 0);

            var fileInfo     = ExcelDataController.GetInstance().GetFileByFileId(tapEvent.eventId);
            popupGetFileObj.GetComponent<PopupGetFileView>().InitDisp(fileInfo, null);

            break;
        case Define.TYPE_TAP_EVENT_2D_MAGATAMA: //勾玉GET
            
            var magId    = tapEvent.eventId;
            // Uses the same per-id flag as the 3D magatama case, so one id cannot pay out through
            // both modes.
            if(PlayerDataController.GetInstance().GetFreeMagatamaGetData(magId) == true){
                return;
            }
            PlayerDataController.GetInstance().SetFreeMagatamaGetData(magId);
            PlayerDataController.GetInstance().PlusMagCount(1,1);
            mmc.umView.InitMagCount();

            var popupGetMagatama = mmc.GetPopupFactory().CreateGetMagatama();
            popupGetMagatama.transform.SetParent(mmc.canvasMainPopup.transform,false);
            // In 2D the msg column holds the name of the scene object whose position the popup
            // copies. That object must exist, or Find returns null.
            popupGetMagatama.transform.position = GameObject.Find(tapEvent.msg).gameObject.transform.position;

            // 鐚の勾玉
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_6");

            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 恐怖演出開始
    /// 引数の恐怖イベントIDから、共通の恐怖イベントの設定からイベント詳細を呼び出す。
    /// </summary>
    /// <param name="eveId">Eve identifier.</param>
    /// <param name="obj">gameObject. default is null</param>
    public void StartTerrorEvent(int eveId , GameObject obj = null){
        // A null obj leaves the stored sensor object as it is. This lets NextTerrorEvent and
        // callers that pass nothing keep using the object from the first step.
        if(obj != null){
            _sensorObj = obj;
        }
        Debug.Log("start Terror Event  eveId:" + eveId + " order:" + _nowOrder);
        //恐怖イベント中は会話イベントなどが発動しないように停止中にする。
        PlayerDataController.GetInstance().pauseSts = true; 
        // The block layer is shown again on every step. The ghost case and StopTerrorEvent remove
        // it.
        mmc.umView.DispBlockLayer();


        //順番値の恐怖イベント情報（ガイドライン参照）を取得。
        _terrorEvent=ExcelDataController.GetInstance().GetTerrorEventByEventId(eveId,_nowOrder);
        // A missing step ends the sequence. The effect flag is set only when the order has passed
        // the step count: with 3 steps and _nowOrder 4, 4 > 3 marks the event as shown.
        if(_terrorEvent == null){
            if(_nowOrder > ExcelDataController.GetInstance().GetTerrorEventCount(eveId)){
                PlayerDataController.GetInstance().SetTerrorEffectData(eveId);  //表示済みの恐怖イベント
            }

            StopTerrorEvent();
            return; //イベント終了
        }
        Debug.Log("terror id " + _terrorEvent.eventId +  " action:" + _terrorEvent.action + " parameter:" + _terrorEvent.parameter);
      

        // 恐怖演出中のSE再生
        if(!_terrorEvent.seStr.Equals("none")){
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(_terrorEvent.seStr);
        }

        // 恐怖演出中のバイブレーション再生
        if(_terrorEvent.vib == true){
             MobileController.GetInstance().StartVibration();
        }

        // 結果に向かう演出を記憶させる
        if(_terrorEvent.result != 0){
            PlayerDataController.GetInstance().SetResultReachData(_terrorEvent.result);
        }

        // 分岐
        switch(_terrorEvent.action){
        case "camera":
            // Sets the camera pitch from pos.y, then turns the view toward a sibling of the sensor
            // object named by parameter. NextTerrorEvent is passed as the callback, so the next
            // step starts from there.
            GameObject mainCamera = mmc.player.transform.FindChild("FirstPersonCharacter").gameObject;
            mainCamera.transform.localRotation = Quaternion.Euler(_terrorEvent.pos.y,0,0);  //縦の向き補正
            //対象のゲームオブジェクトの取得は、自分の親オブジェクトを取ってそこからの子の探索を行っている。自分自身にパラメータを持たせていない場合があるの
            GameObject tarObj = obj.transform.parent.gameObject.transform.FindChild(_terrorEvent.parameter).gameObject;
            _fpsScript.InitLookAtTarget(tarObj,5f,NextTerrorEvent); //カメラを対象の方向へ向ける
            break;
        // The wait cases do nothing and do not advance. The sequence stays at this order unless
        // something else calls NextTerrorEvent or the last-step check below ends it.
        case "wait":
            break;
        case "wait_sec": //Swipeの猶予時間を待つ時用
            break;
        case "blood_2d":

            // Each 2D overlay is created from the action name, centred on the main popup canvas,
            // and given the parameter and the whole step record. This case does not call
            // NextTerrorEvent itself.
            var bloodObj = mmc.GetPopupFactory().CreateSceneTerror(_terrorEvent.action);
            bloodObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            bloodObj.transform.localPosition = new Vector3(0, 0, 0);
            bloodObj.GetComponent<SceneTerrorBloodView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "hand_2d":
            var handObj = mmc.GetPopupFactory().CreateSceneTerror(_terrorEvent.action);
            handObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            handObj.transform.localPosition = new Vector3(0, 0, 0);
            handObj.GetComponent<SceneTerrorHandView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "bug_2d":
            var bugObj = mmc.GetPopupFactory().CreateSceneTerror(_terrorEvent.action);
            bugObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            bugObj.transform.localPosition = new Vector3(0, 0, 0);
            bugObj.GetComponent<SceneTerrorBugView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "body_2d":
            var bodyObj = mmc.GetPopupFactory().CreateSceneTerror(_terrorEvent.action);
            bodyObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            bodyObj.transform.localPosition = new Vector3(0, 0, 0);
            bodyObj.GetComponent<SceneTerrorBodyView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "face_2d":
            var faceObj = mmc.GetPopupFactory().CreateSceneTerror(_terrorEvent.action);
            faceObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            faceObj.transform.localPosition = new Vector3(0, 0, 0);
            faceObj.GetComponent<SceneTerrorFaceFadeView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "hair_2d":

            var hairObj = mmc.GetPopupFactory().CreateSceneTerror(_terrorEvent.action);
            hairObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            hairObj.transform.localPosition = new Vector3(0, 0, 0);
            hairObj.GetComponent<SceneTerrorHairView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "ghost_2d":

            var ghostFaceObj = mmc.GetPopupFactory().CreateSceneTerrorFace();
            ghostFaceObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            ghostFaceObj.transform.localPosition = new Vector3(0, 0, 0);
            ghostFaceObj.GetComponent<SceneTerrorFaceView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "ghost_2d_top":

            var ghostFaceObj_t = mmc.GetPopupFactory().CreateSceneTerrorFaceSlide();
            ghostFaceObj_t.transform.SetParent(mmc.canvasMainPopup.transform,false);
            ghostFaceObj_t.transform.localPosition = new Vector3(0, 0, 0);
            // The top and bottom variants share one slide view. Its last argument is 1 for top and
            // 2 for bottom.
            ghostFaceObj_t.GetComponent<SceneTerrorFaceSlideView>().InitDisp(_terrorEvent.parameter,_terrorEvent,1);
            break;
        case "ghost_2d_btm":

            var ghostFaceObj_b = mmc.GetPopupFactory().CreateSceneTerrorFaceSlide();
            ghostFaceObj_b.transform.SetParent(mmc.canvasMainPopup.transform,false);
            ghostFaceObj_b.transform.localPosition = new Vector3(0, 0, 0);
            ghostFaceObj_b.GetComponent<SceneTerrorFaceSlideView>().InitDisp(_terrorEvent.parameter,_terrorEvent,2);
            break;

        case "ghost_knife_2d":

            var ghostKnifeObj = mmc.GetPopupFactory().CreateSceneTerror(_terrorEvent.action);
            ghostKnifeObj.transform.SetParent(mmc.canvasMainPopup.transform,false);
            ghostKnifeObj.transform.localPosition = new Vector3(0, 0, 0);
            ghostKnifeObj.GetComponent<SceneTerrorKnifeView>().InitDisp(_terrorEvent.parameter,_terrorEvent);
            break;
        case "ghost":

            var ghostObj = mmc.GetCharaFactory().CreateGhostObj(_terrorEvent.parameter);
            // The ghost is parented to the room at index roomId and placed at pos.
            // SetAsFirstSibling moves it to the start of that room's children.
            ghostObj.transform.SetParent(mmc.roomObjList[_terrorEvent.roomId].transform,false);
            ghostObj.transform.localPosition  = _terrorEvent.pos;
            ghostObj.transform.SetAsFirstSibling();

            // The behaviour is resolved by name, e.g. event 7 gives "Ghost7View". If it is already
            // present this returns early, so the block layer stays and neither the advance nor the
            // last-step check below runs.
            if(ghostObj.GetComponent(System.Type.GetType("Ghost"+ eveId.ToString() + "View")) != null){
                return;
            }
           ghostObj.AddComponent(System.Type.GetType("Ghost"+ eveId.ToString() + "View"));
           // The added component is read back as BaseGhostView so that it receives the current
           // step record.
           ghostObj.GetComponent<BaseGhostView>().tEvent = _terrorEvent;

            mmc.umView.DestroyBlockLayer();
            NextTerrorEvent();
            break;
        case "del_ghost":
            // Like the camera, animation and rotation cases, the target is found by name among the
            // sensor object's siblings. These cases need a sensor object from an earlier step or
            // from the caller.
            GameObject delGhost = obj.transform.parent.gameObject.transform.FindChild(_terrorEvent.parameter).gameObject;
            Destroy(delGhost);
            NextTerrorEvent();
            break;
        case "animation":

            GameObject mAnimaObj = obj.transform.parent.gameObject.transform.FindChild(_terrorEvent.parameter).gameObject;
            // Starts the animation without advancing here.
            mAnimaObj.GetComponent<AnimObjectView>().StartAnimation();
            break;
        case "rotation": //対象オブジェクトの親から探索したオブジェクトを回転させる

            GameObject mRotObj = obj.transform.parent.gameObject.transform.FindChild(_terrorEvent.parameter).gameObject;
            mRotObj.transform.localRotation = Quaternion.Euler(_terrorEvent.pos);
            NextTerrorEvent();
            break;
        case "rigidbody":

            GameObject mRigiObj = obj.transform.parent.gameObject.transform.FindChild(_terrorEvent.parameter).gameObject;
            // Turning isKinematic off hands the object to physics. The next step starts one second
            // later through Invoke.
            mRigiObj.GetComponent< Rigidbody >().isKinematic = false;
            Invoke("NextTerrorEvent",1.0f);
            break;
        case "text_next":
            // The dialog's close callback advances the sequence. The 2D variant differs only in
            // dialog style.
            mmc.umView.DispMsgDialog(_terrorEvent.parameter,"3D",NextTerrorEvent);
            break;
        case "text_next_2d":
            mmc.umView.DispMsgDialog(_terrorEvent.parameter,"2D",NextTerrorEvent);
            break;
        case "text_next_guard":

            // Shows the block layer a second time on top of the one from the start of this step,
            // then waits for the dialog like text_next.
            mmc.umView.DispBlockLayer();
            mmc.umView.DispMsgDialog(_terrorEvent.parameter,"3D",NextTerrorEvent);
            break;
        case "camera_end":
            // Returns the view behind a fade and does not advance.
            mmc.umView.DispFadeLayer(_fpsScript.RemoveLookAtTarget);
            
            break;
        case "shake_start":

            MobileController.GetInstance().StartVibration();
            // Enabling the camera's Animator starts the shake. Observable.Return emits one value,
            // and Delay pushes the advance 2000 ms later. The emitted position is ignored.
            Animator mainCameraCtr = mmc.player.transform.FindChild("FirstPersonCharacter").gameObject.GetComponent< Animator >();
            mainCameraCtr.enabled = true;
           
            Observable.Return(this.transform.position).Delay(System.TimeSpan.FromMilliseconds(2000)).Subscribe(_ =>{
                NextTerrorEvent();
            });
            break;
        case "shake_end":

            Animator manimaCtr = mmc.player.transform.FindChild("FirstPersonCharacter").gameObject.GetComponent< Animator >();
            // Disabling the Animator stops the shake. This step does not advance.
            manimaCtr.enabled = false;

            if(_terrorEvent.eventId == 103){ //実績処理（トイレ怪音の実績修正のため、トイレ空間思考に対応。
                AchieveManageController.GetInstance().SubmitAchievement(6); //実績トイレ怪現象
            }
            break;
        case "damage":

            // Passes the reduced value, e.g. power 80 with damage 20 gives 60, then advances at
            // once.
            mmc.umView.SubDispPower(PlayerDataController.GetInstance().power - _terrorEvent.damege);
            NextTerrorEvent();

            break;
        case "disp_object":

            // Unlike enable below, this lookup has no null check, so the named child must exist in
            // the room.
            GameObject mDispObj = mmc.roomObjList[_terrorEvent.roomId].transform.FindChild(_terrorEvent.parameter).gameObject;
            mDispObj.SetActive(true);
            NextTerrorEvent();

            break;
        case "cre_file":

            // parameter must be an integer string, or int.Parse throws FormatException. Only
            // FILE_DIARY_6 is placed and given its file record here. Other ids are created without
            // being positioned in this case.
            var fileObj = mmc.GetFileFactory().CreateFileObject(int.Parse(_terrorEvent.parameter)); //生成するファイルはパラメータで渡す事にする
            if(int.Parse(_terrorEvent.parameter) == Define.FILE_DIARY_6){//当選ファイルの作成場所

                fileObj.transform.SetParent(mmc.roomObjList[Define.ROOM_LIVING].transform.FindChild("drawer_1").gameObject.transform,false);
                fileObj.transform.localPosition  = _terrorEvent.pos;
                // The file is placed inside the living room's drawer_1 at pos, scaled to 0.6 and
                // given zero rotation.
                fileObj.transform.localScale     = new Vector3(0.6f,0.6f,0.6f);  //サイズを少し変更
                fileObj.transform.localRotation  = Quaternion.Euler(new Vector3(0,0,0));  //向きを初期化
    
                var fileInfo = ExcelDataController.GetInstance().GetFileByFileId(Define.FILE_DIARY_6);
                fileObj.GetComponent<FileObjectView>().fileInfo = fileInfo ; 
            }
            NextTerrorEvent();
            break;
        case "chg_object": //置換イベント

            // A room object prefab named by parameter is created in the room at roomId, at pos.
            var chgObj     = mmc.GetRoomObjFactory().CreateRoomObject(_terrorEvent.parameter);
            chgObj.transform.SetParent(mmc.roomObjList[_terrorEvent.roomId].transform,false);
            chgObj.transform.localPosition  = _terrorEvent.pos;
            NextTerrorEvent();
            break;
        case "del_object": //対象オブジェクト削除

            var deleteObj = mmc.roomObjList[_terrorEvent.roomId].gameObject.transform.FindChild(_terrorEvent.parameter).gameObject;
            Destroy(deleteObj);
            NextTerrorEvent();
            break;
        case "enable": //対象オブジェクト表示

            // A missing child is skipped, and the sequence still advances.
            var enableObj = mmc.roomObjList[_terrorEvent.roomId].gameObject.transform.FindChild(_terrorEvent.parameter);
            if(enableObj != null){
                enableObj.gameObject.SetActive(true);
            }
            NextTerrorEvent();
            break;

        case "tutorial":

            //パラメータからチュートリアルを生成
            if(PlayerDataController.GetInstance().GetTutorialData(int.Parse(_terrorEvent.parameter)) == false){
                mmc.umView.DispTutorialPopup(int.Parse(_terrorEvent.parameter));
            }
            NextTerrorEvent();
            break;


        default:
            break;
        }
        
        
        //最後の一回（演出後に終了しない場合）
        if (_nowOrder ==ExcelDataController.GetInstance().GetTerrorEventCount(eveId)){
            PlayerDataController.GetInstance().SetTerrorEffectData(eveId);  //表示済みの恐怖イベント
            StopTerrorEvent();
        }
        
    }

    /// <summary>
    /// 次の恐怖演出プロセスの実行
    /// </summary>
    public void NextTerrorEvent(){
        // Reads _terrorEvent for the event id, so this depends on a sequence being loaded. The
        // stored sensor object is passed on so that sibling lookups keep working.
        _nowOrder++;
        Debug.Log("Next Terror Event id:" + _terrorEvent.eventId);
        StartTerrorEvent(_terrorEvent.eventId,_sensorObj);
    }

    /// <summary>
    ///  恐怖演出終了
    /// </summary>
    public void StopTerrorEvent(){
        // Clears the pause flag, the order and the sequence state. It also removes the block layer
        // and any finish callback held by the UI view.
        PlayerDataController.GetInstance().pauseSts = false;
        _nowOrder = 1;
        _terrorEvent = null;
        _sensorObj   = null;
        mmc.umView.dispFinishMethod = null;
        mmc.umView.DestroyBlockLayer();
    }


    /// <summary>
    /// delayMsec is in milliseconds. The event starts once on the main thread flow through UniRx
    /// after the delay, whatever state exists at that moment.
    /// </summary>
    public void StartTerrorEventDelay(int eveId , float delayMsec , GameObject obj = null){
    
        Observable.Return(this.transform.position).Delay(System.TimeSpan.FromMilliseconds(delayMsec)).Subscribe(_ =>{
            StartTerrorEvent(eveId,obj);
        });
    }

    /// <summary>
    /// FPが途中で止まった時は、強制的に視点を戻す
    /// </summary>
    public void CameraEndForce(){
        // Performs the same view return as the camera_end step, for use when the look-at turn did
        // not finish.
        mmc.umView.DispFadeLayer(_fpsScript.RemoveLookAtTarget);
    }

    /// <summary>
    /// 恐惧事件が終わって部屋から出たとき回収する処理
    /// </summary>
    public void ResetTerrorEvent(){
        // Resets only the sequence fields. Unlike StopTerrorEvent, it leaves pauseSts and the
        // block layer untouched.
        _nowOrder  = 1;
        _terrorEvent  = null;
        _sensorObj    = null;
    }

}
