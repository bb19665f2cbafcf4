/*
 * Drives the bathroom 2D scene. On start it shows the background child for the current day, sets
 * its hole, diary, lid and blood objects from story progress and owned files, and plays an ambient
 * sound. Taps are looked up by scene id, object id and day, and either show a message, grant a
 * one-time magatama or start a scripted event. A scripted event is a list of rows read for
 * _eventId and the variant chosen by CheckEventType; _nowOrder walks that list one row at a time,
 * advanced by dialog and popup callbacks until FinishEvent resets both fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Scene2DBathRoomView : Scene2DModeView {
    /// <summary>
    /// Scene id that TouchObject uses to look up tap events for this view.
    /// </summary>
    [SerializeField]
    int _sceneId = 601;
    [SerializeField]
    private Sprite[] bathSprites;

    [SerializeField]
    private GameObject _todayObj;

    [SerializeField]
    private GameObject _hole;
    [SerializeField]
    private GameObject _lid;
    [SerializeField]
    private GameObject _lid2;
    [SerializeField]
    private GameObject _mirrorLid;
    [SerializeField]
    private GameObject _mirrorBlood;
    [SerializeField]
    private GameObject _blood;
    [SerializeField]
    private GameObject _fadeGhost;
    /// <summary>
    /// One-based position in the current event list; FinishEvent resets it to 1.
    /// </summary>
    [SerializeField]
    private int _nowOrder = 1;

    [SerializeField]
    int _eventId;
    /// <summary>
    /// Terror-effect id that DispFadeGhost records so the ghost appears only once.
    /// </summary>
    [SerializeField]
    int _terrorId = 602;
    protected override void Awake() {
        base.Awake();
        // Loads every sprite in the bathroom atlas so InitDispObjectByDays can swap the day 7
        // background by sprite name.
        bathSprites = Resources.LoadAll<Sprite>("Atlas/BathRoomAtlas_1");
    }

	protected override void Start ()
	{
		base.Start ();
        InitDisp();
	}

    /// <summary>
    /// Picks which variant of the event list StartEvent reads. For event 601 before
    /// PROGRESS_FOURTH_USE_BAR it returns 2 if the bar is equipped and 1 otherwise; from that
    /// progress on it returns 3 while the diary in the hole is visible and 4 once it is hidden.
    /// Events 602 to 604 give 1, and any other id gives 0.
    /// </summary>
    private int CheckEventType() {
        int rt = 0;
        switch (_eventId) {
            case 601:
                if (PlayerDataController.GetInstance().storyProgress < Define.PROGRESS_FOURTH_USE_BAR)
                {
                    if (_equipItem == Define.ITEM_BAR)
                    {
                        rt = 2;
                    }
                    else {
                        rt = 1;
                    }
                }
                else {
                    // Relies on _hole having been set by InitDispObjectByDays, which happens only
                    // when today's object has a Break child.
                    if (_hole.transform.FindChild("Diary").gameObject.activeSelf)
                    {
                        rt = 3;
                    }else{
                        rt = 4;
                    }
                }
                break;
            case 602:
                rt = 1;
                break;
            case 603:
                rt = 1;
                break;
            case 604:
                rt = 1;
                break;
            default:
                break;
        }
        return rt;
    }
    public void InitDisp()
    {
        InitDispObjectByDays(PlayerDataController.GetInstance().daysData);
        // Range with int arguments excludes the upper bound, so rand is 1 to 99; values 1 to 9
        // play common_40, a chance of 9 in 99, about 9%.
        int rand = UnityEngine.Random.Range(1, 100);
        if (rand < 10) {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_40", 0);
        }else{
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_3", 0);
        }
    }

    public void InitDispObjectByDays(int days)
    {
        // A day with no child of that name falls back to the child named 4.
        if (null != backGround2D.transform.FindChild(days.ToString()))
        {
            _todayObj = backGround2D.transform.FindChild(days.ToString()).gameObject;
        }
        else {
            _todayObj = backGround2D.transform.FindChild("4").gameObject;
        }
        
        _todayObj.SetActive(true);

        if (null != _todayObj.transform.FindChild("Break"))
        {
            _hole = _todayObj.transform.FindChild("Break").gameObject;
            // The hole stays invisible (alpha 0) until the bar has been used; after that, the
            // diary inside it shows until FILE_DIARY_3 is owned.
            if (PlayerDataController.GetInstance().storyProgress < Define.PROGRESS_FOURTH_USE_BAR)
            {
                _hole.GetComponent<CanvasGroup>().alpha = 0;
            }
            else {
                _hole.GetComponent<CanvasGroup>().alpha = 1;
                if (!PlayerDataController.GetInstance().CheckHasFile(Define.FILE_DIARY_3))
                {
                    _hole.transform.FindChild("Diary").gameObject.SetActive(true);
                }
                else {
                    _hole.transform.FindChild("Diary").gameObject.SetActive(false);
                }
            }

        }
        // On day 5 the lid, mirror and blood objects follow FILE_DIARY_4: without it Lid2 and
        // MirrorLid show, and with it Lid, MirrorBlood and Blood show.
        if (5 == days)
        {
            _lid = _todayObj.transform.FindChild("Lid").gameObject;
            _lid2 = _todayObj.transform.FindChild("Lid2").gameObject;
            _mirrorLid = _todayObj.transform.FindChild("MirrorLid").gameObject;
            _mirrorBlood = _todayObj.transform.FindChild("MirrorBlood").gameObject;
            _blood = _todayObj.transform.FindChild("Blood").gameObject;
            if (!PlayerDataController.GetInstance().CheckHasFile(Define.FILE_DIARY_4))
            {
                _lid.SetActive(false);
                _lid2.SetActive(true);

                _mirrorLid.SetActive(true);
                _mirrorBlood.SetActive(false);
                _blood.SetActive(false);
            }
            else {
                _lid.SetActive(true);
                _lid2.SetActive(false);

                _mirrorLid.SetActive(false);
                _mirrorBlood.SetActive(true);
                _blood.SetActive(true);
            }
            return;
        }
        else if (6 == days)
        {

        }
        else if (7 == days) {
            // Day 7 replaces the background sprite with the atlas sprite named bathroom_07;
            // Array.Find returns null if no sprite has that name.
            backGround2D.GetComponent<Image>().sprite = Array.Find<Sprite>(bathSprites, sprite => sprite.name.Equals("bathroom_07"));
        }
    }

	/// <summary>
	/// Dispatches a tap on object objId using the tap table row for this scene and today's day; if
	/// there is no row, the tap does nothing.
	/// </summary>
	public void TouchObject(int objId){
        int nowDays = PlayerDataController.GetInstance().daysData;
        base.Awake();
        ExcelGameData.TapEvent2d texinfo = ExcelDataController.GetInstance().GetTapEvent2D(_sceneId, objId, nowDays);
        if (texinfo == null) {
            return;
        }
        Debug.Log("tap info  :" + objId + " event_type " + texinfo.eventType);
        switch (texinfo.eventType) {
            case Define.TYPE_TAP_EVENT_2D_MSG:
                _mmc.umView.DispMsgDialog(texinfo.msg, "2D");
                break;
            case Define.TYPE_TAP_EVENT_2D_GIMMICK:
                // A gimmick tap starts a scripted event from its first row, since _nowOrder is 1
                // outside an event.
                _eventId = texinfo.eventId;
                StartEvent();
                break;
            case Define.TYPE_TAP_EVENT_2D_MAGATAMA:
                int eveId = texinfo.eventId;
                // Each magatama event id pays out once: the flag is checked, then set, and only
                // then is the count raised and the displayed count refreshed.
                if (PlayerDataController.GetInstance().GetFreeMagatamaGetData(eveId))
                {
                    return;
                }
                PlayerDataController.GetInstance ().SetFreeMagatamaGetData (eveId);
                PlayerDataController.GetInstance ().PlusMagCount (1, 1);
                _mmc.umView.InitMagCount ();
                GameObject magGetObj = _mmc.GetPopupFactory().CreateGetMagatama();
                magGetObj.transform.SetParent (_mmc.canvasMainPopup.transform, false);
                // The row's msg holds the name of the child under today's object where the pickup
                // popup is placed.
                magGetObj.transform.position = _todayObj.transform.FindChild (texinfo.msg).gameObject.transform.position;
    
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_6", 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Runs the row at _nowOrder for the current event, or finishes without running anything when
    /// _nowOrder is one past the end. Rows of type text_next and get_archive pass NextEvent as
    /// their callback, so the chain continues when the dialog or file popup closes; other types run
    /// and return. Example with three rows: order 1 shows a text_next dialog, closing it runs order
    /// 2 through NextEvent, and order 3 runs and then FinishEvent fires because _nowOrder equals
    /// the count.
    /// </summary>
    public void StartEvent(){
        List<ExcelGameData.EventList> evenlists = ExcelDataController.GetInstance().GetEventListByEventId(_eventId, CheckEventType());
        if (evenlists.Count == _nowOrder-1)
        {
            FinishEvent();
            return;
        }
        ExcelGameData.EventList eveData = evenlists[_nowOrder-1];
        Debug.Log("eveData action:" + eveData.action);

        PlaySoundAndVibEvent(eveData);
         
        if (eveData.action.Equals("text_next"))
        {
            // The block layer holds back other taps while the dialog waits; FinishEvent removes
            // it.
            _mmc.umView.DispBlockLayer();
            _mmc.umView.DispMsgDialog(eveData.msg, "2D", NextEvent);
        }
        else if (eveData.action.Equals("text"))
        {
            _mmc.umView.DispMsgDialog(eveData.msg, "2D");
        }
        else if (eveData.action.Equals("get_item"))
        {
        }
        else if (eveData.action.Equals("go_to_2d"))
        {
            // For go_to_2d the row's eventId field holds the target scene id, and the new scene is
            // created for today's day under canvasScene2d.
            int jumpSceneId = eveData.eventId;
            Debug.Log("sceneId :" + jumpSceneId);
            ExcelGameData.Scene2d jumpSceneInfo = ExcelDataController.GetInstance().GetScene2dInfo(jumpSceneId, PlayerDataController.GetInstance().daysData);
            if (jumpSceneInfo == null) {
                return;
            }
            GameObject jumpScene = _mmc.GetScene2dFactory().CreateScene2d(jumpSceneInfo.prefabName, PlayerDataController.GetInstance().daysData);
            jumpScene.transform.SetParent(_mmc.canvasScene2d.transform, false);
            jumpScene.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if (eveData.action.Equals("get_archive"))
        {
            GameObject getFileObj = _mmc.GetPopupFactory().CreatePopupGetFile();
            getFileObj.transform.SetParent(_mmc.canvasMainPopup.transform, false);
            getFileObj.transform.localPosition = new Vector3(0, 0, 0);
            // The row's msg is parsed as the file id; int.Parse throws if it is not a number.
            ExcelGameData.FileInfo fileInfo = ExcelDataController.GetInstance().GetFileByFileId(int.Parse(eveData.msg));
            getFileObj.GetComponent<PopupGetFileView>().InitDisp(fileInfo, NextEvent);
        }
        else if (eveData.action.Equals("chg_object"))
        {
            GameObject chgObj = _todayObj.transform.FindChild(eveData.msg).gameObject;
            // Only event 601 applies chg_object: it reveals the named object and raises story
            // progress to PROGRESS_FOURTH_USE_BAR, which changes what CheckEventType and
            // InitDispObjectByDays pick from then on.
            if (_eventId == 601) {
                chgObj.GetComponent<CanvasGroup>().alpha = 1;
                _mmc.UpdateStoryProgress(Define.PROGRESS_FOURTH_USE_BAR);
            }
        }
        else if (eveData.action.Equals("del_object"))
        {
            GameObject delObj = _todayObj.transform.FindChild(eveData.msg).gameObject;
            if (_eventId == 601)
            {
                // For event 601, only the Diary child of the named object is hidden, which matches
                // variant 4 in CheckEventType.
                delObj.transform.FindChild("Diary").gameObject.SetActive(false);
            }
        }else if (eveData.action.Equals("ghost")) {
            DispFadeGhost();
        }
        
        // Running the last row ends the event at once, even when that row is waiting on a dialog.
        if (_nowOrder == evenlists.Count)
        {
            FinishEvent();
        }
    }

    /// <summary>
    /// Callback for dialogs and popups: moves to the next row and runs it.
    /// </summary>
    public void NextEvent(){
        
        _nowOrder++;
        Debug.Log("Next Event :" + _nowOrder);
        StartEvent();
    }

    /// <summary>
    /// Clears the block layer and the dialog finish callback, and resets _nowOrder and _eventId so
    /// the next gimmick tap starts a fresh event.
    /// </summary>
    public void FinishEvent(){
        _mmc.umView.DestroyBlockLayer();
        _mmc.umView.dispFinishMethod = null;
        
        _nowOrder = 1;
        _eventId = 0;
    }

    public void FinishAnimCallBack() {
        Destroy(_fadeGhost);
    }

    /// <summary>
    /// Declared with new rather than override, so this version and its extra common_3 sound run
    /// only when called through a Scene2DBathRoomView reference.
    /// </summary>
    public new void ClickCloseButton() {
        base.ClickCloseButton();
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_3", 0);
    }

    public void DispFadeGhost() {
        // The ghost appears only on day 7 and only once: the terror flag for _terrorId is set
        // before the sound plays and the object is shown.
        if (PlayerDataController.GetInstance().daysData != 7)
        {
            return;
        }
        if(PlayerDataController.GetInstance().GetTerrorEffectData(_terrorId)){
            return;
        }
        
		PlayerDataController.GetInstance().SetTerrorEffectData(_terrorId);
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_15",0);
        _fadeGhost.SetActive(true);
    }
}
