/*
 * Debug panel whose buttons move the player, fire game events and scenes, and edit save, door and
 * achievement data. It works through the MainManageController found by name in Start and through
 * the player, save-load and achievement singletons. The panel's root, the parent of _frame, slides
 * between local y 0 (open) and -440 (closed) with one-second iTween moves, and _isOpen records
 * which way it last went. Every handler except ClickArrowButton ends by setting _isOpen to false
 * and sliding the panel closed, so each debug action also hides the panel.
 */
using UnityEngine;
using SA.Common.Animation;

public class DebugUIView : MonoBehaviour
{
    // Frame
    [SerializeField] GameObject _frame;
    // ArrowButton
    [SerializeField] GameObject _arrowButton;
    // RootObj
    [SerializeField] GameObject _rootObj;
    // PauseObj
    [SerializeField] GameObject _pauseObj;
    // MainManageController
    [SerializeField] MainManageController _mmc;

    // isOpen
    private bool _isOpen;


	private void Start ()
    {
        // GameObject.Find returns null when no active object has this exact name, and the
        // .gameObject access then throws, so the scene must contain an active object named
        // MainManageController.
        _mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
        // The tweens move the frame's parent rather than the frame, so every child of that parent
        // slides as one unit.
        _rootObj = _frame.transform.parent.gameObject;
    }
	
	private void Update ()
    {
	
	}

    //---------------------------------------------------------------------------------------------
    // ボタン押下イベント

    // 矢印ボタン押下
    public void ClickArrowButton()
    {
        // Toggle: when open, slide down to local y -440 and mark closed; when closed, slide up to
        // local y 0 and mark open. _isOpen starts false, so the first press opens the panel.
        if (_isOpen) {
            _isOpen = false;
            iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
        } else {
            _isOpen = true;
            iTween.MoveTo(_rootObj, iTween.Hash("y", 0f, "time", 1f, "isLocal", true));
        }
    }

    // 母屋に移動
    public void ClickMoveBarnRoom()
    {
        // The player is moved by writing its world position directly. The coordinates are fixed
        // per room here, so moving a room in the scene means updating these values as well.
        _mmc.player.transform.position = new Vector3(-0.01f, 0.08f, -33.4f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 母屋入り口に移動
    public void ClickMoveEntrance()
    {
        _mmc.player.transform.position = new Vector3(-31.2f, -0.6f, -0.85f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // キッズルームに移動
    public void ClickMoveKidsRoom()
    {
        _mmc.player.transform.position = new Vector3(1.45f, 0.08f, -0.1f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // リビングに移動
    public void ClickMoveLiving()
    {
        _mmc.player.transform.position = new Vector3(-29.88f, 0.08f, -20.2f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 廊下に移動
    public void ClickMoveHall()
    {
        _mmc.player.transform.position = new Vector3(-11.15f, 0.08f, -19.82f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 台所に移動
    public void ClickMoveKitchen()
    {
        _mmc.player.transform.position = new Vector3(-16.91f, 0.08f, -30.18f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 風呂場に移動
    public void ClickMoveBathRoom()
    {
        // Unlike the other room moves, the bath room is reached by asking the controller to build
        // the 2D room named bath_room rather than by moving the player.
        _mmc.CreateRoom2d("bath_room");
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 起床フラグを立てる
    public void ClickWakeUpStart()
    {
        // Starts the wake-up message sequence through the event controller held by
        // MainManageController.
        _mmc.emc.StartWakeUpMsgStart();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 就寝イベントを呼ぶ
    public void ClickEndOfDay()
    {
        // Fires the enter_main_room touch event with a null argument; the header comment ties this
        // event to going to bed.
        _mmc.emc.TouchEvent((int)EventManageController.EventKbn.enter_main_room, null);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 体力を減らす
    public void ClickHpDamage(float damage)
    {
        // Power itself is not written here. The display receives current power minus damage, e.g.
        // power 80 and damage 15 sends 65, and SubDispPower handles that value. damage comes from
        // the button's event argument.
        float currentPower = PlayerDataController.GetInstance().power;
        float dispPower = currentPower - damage;
        _mmc.umView.SubDispPower(dispPower);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 戻す
    public void ClickRealPart()
    {
        _mmc.umView.ClickRealPart();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 恐怖 ふすま
    public void ClickTerrorFace()
    {
        // The terror scene comes from the popup factory and is parented to the main popup canvas
        // with worldPositionStays false, then centred at the local origin.
        GameObject sceneTerrorFace = _mmc.GetPopupFactory().CreateSceneTerrorFace();
        sceneTerrorFace.transform.SetParent(_mmc.canvasMainPopup.transform, false);
        sceneTerrorFace.transform.localPosition = new Vector3(0, 0, 0);

        // The terror record is built by hand rather than read from a table: event 802, damage 5,
        // parameter ghost_1 and guard set. ghost_1 is also passed as the first InitDisp argument.
        ExcelGameData.TerrorEventList tData = new ExcelGameData.TerrorEventList();
        tData.eventId = 802;
        tData.damege = 5;
        tData.parameter = "ghost_1";
        tData.guard = true;
        sceneTerrorFace.GetComponent<SceneTerrorFaceView>().InitDisp("ghost_1", tData);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // シーン：ゲームオーバー
    public void ClickGameOver()
    {
        _mmc.CreateSceneGameOver();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // シーン：リスタート
    public void ClickRestart()
    {
        _mmc.ExecRestartDays();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 結果の種類
    public void ClickResult(int edType)
    {
        _mmc.CreateSceneEndingResult(edType);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // エンディング
    public void ClickEnding()
    {
        _mmc.CreateSceneEnding();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 影
    public void ClickTerrorShadow()
    {
        _mmc.umView.DispShadowEvent();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 点滅
    public void ClickTerrorBlinkLight()
    {
        _mmc.umView.DispBlinkLightEvent();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // テラー手
    public void ClickTerrorHand()
    {
        GameObject sceneTerror = _mmc.GetPopupFactory().CreateSceneTerror("hand_2d");
        sceneTerror.transform.SetParent(_mmc.canvasMainPopup.transform, false);
        sceneTerror.transform.localPosition = new Vector3(0, 0, 0);
        // The hand effect is destroyed after two seconds on its own timer, while the panel starts
        // closing at once.
        Destroy(sceneTerror, 2f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // テラー血
    public void ClickTerrorBlood()
    {
        GameObject sceneTerror = _mmc.GetPopupFactory().CreateSceneTerror("blood_2d");
        sceneTerror.transform.SetParent(_mmc.canvasMainPopup.transform, false);
        sceneTerror.transform.localPosition = new Vector3(0, 0, 0);
        Destroy(sceneTerror, 2f);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // アプリ内データの削除（自動お知らせとかのデータは残す）
    public void ClickRemoveSaveData()
    {
        // Removes the auto-saved data first, then resets the in-memory player data with
        // InitPlayerData, so both the stored and the current state start over.
        SaveLoadController.GetInstance().RemoveAutoData();
        PlayerDataController.GetInstance().InitPlayerData();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // アプリ内データの削除（自動お知らせとかのデータは残す、ゲーム進行も残す）
    public void ClickRemoveSaveDataNoDelete()
    {
        // Only RemoveNoDeleteData is called. Unlike ClickRemoveSaveData, the player data in memory
        // is left as it is.
        SaveLoadController.GetInstance().RemoveNoDeleteData();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 指定した日数に遷移
    public void ClickChoiceDays(int days)
    {
        // Jumps to the given day through the controller's debug restart; days comes from the
        // button's event argument.
        _mmc.ExecRestartDaysDebug(days);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 子供部屋オープン
    public void ClickOpenKidsRoom()
    {
        // Door ids used by this panel: 11 kids room, 61 bath room, 21 living room, and 31 and 32
        // for the hall. Each call passes one id to SetUnlockDoorData.
        PlayerDataController.GetInstance().SetUnlockDoorData(11);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 風呂場オープン
    public void ClickOpenBathRoom()
    {
        PlayerDataController.GetInstance().SetUnlockDoorData(61);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // リビングオープン
    public void ClickOpenLiving()
    {
        PlayerDataController.GetInstance().SetUnlockDoorData(21);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 廊下オープン
    public void ClickOpenHall()
    {
        PlayerDataController.GetInstance().SetUnlockDoorData(31);
        // The hall needs two door ids, so both are unlocked in turn.
        PlayerDataController.GetInstance().SetUnlockDoorData(32);
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 実績解除のリセット
    public void ClickResetAchieve()
    {
        // Clears achievement state through the achievement singleton.
        AchieveManageController.GetInstance().ResetAchievement();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }

    // 操作説明表示
    public void ClickControllTutorial()
    {
        // Starts the controls tutorial room through the controller.
        _mmc.StartTutorialRoom();
        _isOpen = false;
        iTween.MoveTo(_rootObj, iTween.Hash("y", -440f, "time", 1f, "isLocal", true));
    }
}
