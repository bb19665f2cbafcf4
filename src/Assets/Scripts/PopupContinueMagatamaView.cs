/*
 * Game-over continue popup that spends magatama to restore power. InitDisp shows the
 * GetMagCount(0) count and enables the yes button only when it is at least three; otherwise it
 * shows the shortage notice. Continuing sets power to 100, takes three, refreshes both displays,
 * closes the game-over scene behind it and submits achievement 17. The purchase button hands that
 * scene to UIManageView's purchase flow and destroys this popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupContinueMagatamaView : PopupMenuBaseView
{
    // 表示するポップアップ
    [SerializeField] private GameObject _behindPopup;
    // 所持数足りないテキスト
    [SerializeField] private GameObject _noticeTxt;
    // 所持数テキスト
    [SerializeField] private GameObject _hasMagCount;
    // はい
    [SerializeField] private GameObject _yesBtn;
    // いいえ
    [SerializeField] private GameObject _noBtn;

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
        DispMagCount();

        // ３以上を条件とする
        if (3 <= PlayerDataController.GetInstance().GetMagCount(0)) {
            _yesBtn.GetComponent<Button>().interactable = true;
        } else {
            _noticeTxt.SetActive(true);
            _yesBtn.GetComponent<Button>().interactable = false;
        }
    }


    // マガタマの数表示
    private void DispMagCount()
    {
        // The count label is set once here and is not refreshed after a purchase.
        _hasMagCount.GetComponent<Text>().text = "マガタマ所持数：" + Common.ConvertToFullWidth(PlayerDataController.GetInstance().GetMagCount(0).ToString());
    }


    // マガタマを使ってコンティニュー
    public void ClickContinue ()
    {
	    // The count is checked again at click time. With fewer than three, nothing is spent and
	    // the popup simply closes; holding 2, for example, leaves both power and count untouched.
	    if (3 <= PlayerDataController.GetInstance().GetMagCount(0)) {
	        // 体力回復
	        PlayerDataController.GetInstance().power = 100f;
	        _uiView.InitDispPower();
			PlayerDataController.GetInstance().SubMagCount(3);
	        _uiView.InitMagCount();
	        // _behindPopup must carry a SceneGameOverView, so InitDisp has to be given the
	        // game-over scene.
	        _behindPopup.GetComponent<SceneGameOverView>().ClickCloseButton();
		    AchieveManageController.GetInstance().SubmitAchievement(17);
	    }

        ClickCloseButton();

        // SE　スタートボタン
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_9", 0f);
    }


    // 購入画面へ
    public void ClickPurchase()
    {
        // This popup is then destroyed at once, without the close animation or sound.
        _uiView.ClickPurchase(_behindPopup);
        // 自分は消去する
        Destroy(gameObject);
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
