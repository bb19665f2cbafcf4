/*
 * Short-lived message dialog. It shows the given text and closes itself either after three seconds
 * or on a click, and on closing it clears UIManageView.touchMsg. The UIManageView is taken from
 * the CanvasUI object in Awake; if that object is missing, _uiView keeps its serialized value.
 */
using UnityEngine;

using UnityEngine.UI;

public class DialogMsgView : MonoBehaviour
{
    //----------------------------------------------------------------------------------
    // メンバー定義

    // 表示するテキスト
    public string dispMsg = string.Empty;


	//----------------------------------------------------------------------------------
	/// 宣言部

	// キャンバス
	[SerializeField] GameObject _canvasUI;
	// UIView
	[SerializeField] UIManageView _uiView;


	//----------------------------------------------------------------------------------
	/// メソッド

	private void Awake()
	{
		if (null != GameObject.Find("CanvasUI")) {
			_canvasUI = GameObject.Find("CanvasUI").gameObject;
			_uiView = _canvasUI.GetComponent<UIManageView> ();
		}
	}



    // Use this for initialization
    void Start ()
    {
	
	}
	

    // ダイアログの初期化
    public void InitDisp (string txt, bool cbFlg = false)
    {
        dispMsg = txt;
        // The child must be named exactly Text and carry a Text component.
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = txt;

        // クリックイベントの登録
        if (!cbFlg) {
            // When cbFlg is false, a click closes the dialog early. When it is true, the Button is
            // destroyed, so only the three-second timer closes it.
            GetComponent<Button>().onClick.AddListener(() => ClickMsgDialog());
        } else {
            Destroy(GetComponent<Button>());
        }

        // 3秒後に破棄する
        Invoke("InvokeDestroy", 3.0f);
    }


    // 破棄処理
    public void InvokeDestroy ()
    {
        Destroy(gameObject);
        _uiView.touchMsg = null;

	    // Only the timed close runs dispFinishMethod. ClickMsgDialog clears touchMsg but never
	    // calls this callback.
	    if (_uiView.dispFinishMethod != null) {
	        _uiView.dispFinishMethod();
	    }
    }


    // 停止させる
    public void ClickMsgDialog()
    {
        Destroy(gameObject);
        _uiView.touchMsg = null;
    }
}
