/*
 * Confirmation popup for starting a new game. Confirming plays the start sound, resets the player
 * data at once and begins the slow close animation. When that ends, FinishedClosePopupAnimation
 * destroys the popup behind, closes this one, and has MainManageController set up the main scene
 * and call ClickRealPart.
 */
using UnityEngine;

// ニューゲーム開始確認ダイアログ
public class PopupConfirmNewGameView : PopupMenuBaseView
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


    // ゲーム開始
    public void ClickGameStart ()
    {
        // SE　スタートボタン
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("title_1", 0f);

	    // ゲームの状態を初期化
		PlayerDataController.GetInstance().InitPlayerData();

        // Frameフェードアウトアニメーション開始
        _animScript.SetBool("isClosedSlow", true);
    }


    // 選択ポップアップフェードアウトアニメーション後に呼ばれるメソッド
    public override void FinishedClosePopupAnimation()
    {
        // The scene setup runs only after the slow close has finished, not on the click.
        base.FinishedClosePopupAnimation();
        if (null != _behindPopup) {
            Destroy(_behindPopup);
        }
        ClickCloseButton();

        _mmc.InitMainScene();
        _mmc.umView.ClickRealPart();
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
