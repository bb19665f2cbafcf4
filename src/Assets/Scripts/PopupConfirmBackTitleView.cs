/*
 * Confirmation popup for returning to the title screen. On confirm it starts its own close,
 * destroys the popup passed to InitDisp, and hands control to MainManageController to reset and
 * show the title.
 */
using UnityEngine;

public class PopupConfirmBackTitleView : PopupMenuBaseView
{
    // 表示するポップアップ
    [SerializeField] private GameObject _behindPopup;


    // Awake
    // Awakeは初期化処理用に使います。
    protected override void Awake()
    {
        base.Awake();
    }


	protected override void Start ()
    {
        base.Start();
    }


    public void InitDisp(GameObject obj)
    {
        _behindPopup = obj;
    }


    // タイトルへ戻る
    public void ClickBackTitle ()
    {
        // The close also plays the cancel sound, so both that sound and the start sound below are
        // played.
        ClickCloseButton();

        if (null != _behindPopup) {
            Destroy(_behindPopup);
        }

        // SE　スタートボタン
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_9", 0f);

	    // 体力が尽きていたら日数をやり直す
	    if (0 >= PlayerDataController.GetInstance().power) {
	        // Power of 0 or less restarts the day before the title is shown. Ghosts are cleared
	        // afterwards in either case.
	        _mmc.ExecRestartDays();
	    }

        // ゲームオーバー画面のゴーストは削除しておく
        _mmc.DeleteAllGhost();

        // タイトル画面へ戻る
        _mmc.CreateSceneTitle();
    }


    // Frameフェードアウトアニメーション後に呼ばれるメソッド
    public override void FinishedClosePopupAnimation()
    {
        base.FinishedClosePopupAnimation();
    }


    // ポップアップ閉じるボタン押下
    public override void ClickCloseButton()
    {
        base.ClickCloseButton();

        // SE　キャンセルボタン
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0f);
    }
}
