/*
 * Confirmation popup for skipping the tutorial. In Start it finds the object named
 * PopupTutorialMoveAndCamera, and confirming calls that object's ExecSkip before closing with the
 * cancel sound.
 */
using UnityEngine;

public class PopupConfirmSkipTutorialView : PopupMenuBaseView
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
        // The tutorial popup must be active and named exactly this when Start runs, or Find
        // returns null and the .gameObject access throws.
        _behindPopup = GameObject.Find("PopupTutorialMoveAndCamera").gameObject;
    }


    // ポップアップ閉じる
    public void ClickClosePopup()
    {
        ClickCloseButton();
    }


    // スキップ処理
    public void ClickSkip ()
    {
        // The skip runs before the close, so it happens even though the close animation is still
        // playing.
        _behindPopup.GetComponent<PopupTutorialMoveAndCameraView>().ExecSkip();
        ClickClosePopup();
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
