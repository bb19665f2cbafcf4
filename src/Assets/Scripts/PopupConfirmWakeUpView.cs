/*
 * Confirmation popup before going to sleep. On confirm it closes itself and creates the end-of-day
 * scene for the current day on the main popup canvas. Its Start may also trigger a terror event.
 */
using UnityEngine;

public class PopupConfirmWakeUpView : PopupMenuBaseView
{
    // 表示するポップアップ
    [SerializeField] private GameObject _behindPopup;


    // Awake
    // Awakeは初期化処理用に使います。
    protected override void Awake()
    {
        base.Awake();
    }


    protected override void Start()
    {
        base.Start();

        // 六日目でかつ初めてのときは恐怖イベントを発生させる
        int terrorEventKbn = 3;
        // Terror event 3 fires only on day 6 and only while GetTerrorEffectData(3) is false. For
        // example, day 6 with the flag unset starts it, while day 5, or a flag already set, does
        // not.
        if (6 == PlayerDataController.GetInstance().daysData && !PlayerDataController.GetInstance().GetTerrorEffectData(terrorEventKbn)) {
            _mmc.emc.StartTerrorEvent(terrorEventKbn, null);
        }
    }


    public void InitDisp(GameObject obj)
    {
        _behindPopup = obj;
    }


    // ポップアップ閉じる
    public void ClickClosePopup()
    {
        ClickCloseButton();
    }


    // シーン：就寝
    public void ClickWakeUp()
    {
        ClickCloseButton();

        // 就寝シーン
        GameObject sceneEndOfDay = _mmc.GetPopupFactory().CreateSceneEndOfDay();
        // SetParent with false keeps the local layout; the scene is then centred at the canvas
        // origin and given the current day.
        sceneEndOfDay.transform.SetParent(_mmc.canvasMainPopup.transform, false);
        sceneEndOfDay.transform.localPosition = new Vector3(0, 0, 0);
        sceneEndOfDay.GetComponent<SceneEndOfDayView>().InitDisp(PlayerDataController.GetInstance().daysData);
    }


    // ポップアップ閉じるアニメーション後に呼ばれるメソッド
    public override void FinishedClosePopupAnimation()
    {
        base.FinishedClosePopupAnimation();
    }


    // ポップアップ閉じるボタン押下
    public override void ClickCloseButton ()
    {
        // 大本のアニメーションを閉じる処理
        base.ClickCloseButton();

        // SE　キャンセルボタン
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0f);
    }
}
