/*
 * Confirmation popup that shows a message and, on confirm, closes itself and opens a store page
 * with Application.OpenURL. InitDisp sets the description text and parses the link type from a
 * string.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupConfirmLinkView : PopupMenuBaseView
{
    // リンク先タイプ
    [SerializeField] private int _linkType;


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


    public void InitDisp (string text, string ty)
    {
        // The text goes to the Text on the child at Frame/Description.
        gameObject.transform.FindChild("Frame/Description").gameObject.GetComponent<Text>().text = text;
        // Int32.Parse throws on text that is not an integer, so ty must be numeric, e.g. "1".
        _linkType = System.Int32.Parse(ty);
    }


    // 選択ポップアップ閉じる
    public void ClickClosePopup()
    {
        ClickCloseButton();
    }


    // 該当ストアに飛ぶ
    public void ClickLink ()
    {
        ClickCloseButton();
        // リンクへ
        string url = string.Empty;
        // Only link type 1 selects an address. The close animation and cancel sound start before
        // the URL opens.
        if (_linkType == 1) {
            url = "market://details?id=com.example.sampleapp";
        }
        Application.OpenURL(url);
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
