/*
 * Confirmation popup for restarting the suspended day from its beginning. InitDisp stores the
 * popup behind it and writes the current day number into the warning text. Confirming plays a slow
 * close animation; when it ends, FinishedClosePopupAnimation closes this popup, destroys the one
 * behind, restarts the day, switches the display and rebuilds the room objects.
 */
using UnityEngine;
using UnityEngine.UI;

// 日数スタート確認ダイアログ
public class PopupConfirmDaysStartView : PopupMenuBaseView
{
    // 表示するポップアップ
    [SerializeField] private GameObject _behindPopup;
    // DescriptionText
    [SerializeField] private GameObject _description;

    // Awake
    // Awakeは初期化処理用に使います。
    protected override void Awake()
    {
        base.Awake();
    }


    protected override void Start()
    {
        base.Start();
    }


    public void InitDisp(GameObject obj)
    {
        _behindPopup = obj;
        int days = PlayerDataController.GetInstance().daysData;
        // The same day value appears twice, each time passed through Common.ConvertToFullWidth.
        string txt = "現在中断している" + Common.ConvertToFullWidth(days.ToString()) + "日目の、\n" +
                     "ゲーム開始時点から再開します。\n" +
                     "\n" +
                     "途中の" + Common.ConvertToFullWidth(days.ToString()) + "日目のデータは全て\n消去されますがよろしいですか？";
        _description.GetComponent<Text>().text = txt;
    }


    // ゲーム開始
    public void ClickGameStart()
    {
        // SE　スタートボタン
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("title_1", 0f);

        // 訂正して、スピードを下方修正
        _animScript.speed = 1.0f;

        // Frameフェードアウトアニメーション開始
        _animScript.SetBool("isClosedSlow", true);
    }


    // 選択ポップアップフェードアウトアニメーション後に呼ばれるメソッド
    public override void FinishedClosePopupAnimation()
    {
        base.FinishedClosePopupAnimation();

        // The day restart runs before ClickRealPart and InitRoomObject, so the display switch and
        // the room rebuild happen after the day data has changed.
        ClickCloseButton();
        if (null != _behindPopup) {
            Destroy(_behindPopup);
        }

        // 日数データの変更
        _mmc.ExecRestartDays();
        // 表示切替
        _mmc.umView.ClickRealPart();
        // ゲーム途中から
        _mmc.InitRoomObject();
    }


    // ポップアップ閉じるボタン押下
    public override void ClickCloseButton()
    {
        // 大本のアニメーションを閉じる処理
        base.ClickCloseButton();
    }


    // ポップアップ閉じるボタン押下（ダイレクトに呼ぶ場合）
    public void ClickCloseButtonNoAnim()
    {
        // Destroys the popup at once, skipping both the close animation and the base close logic.
        Destroy(gameObject);
        // SE　キャンセルボタン
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0f);
    }
}
