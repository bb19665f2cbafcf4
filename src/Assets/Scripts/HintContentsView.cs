/*
 * Hint list entry. InitDisp stores a hint id and the list's PopupHintListView, and a click passes
 * that id to ClickHintBtn.
 */
using UnityEngine;

using UnityEngine.UI;

public class HintContentsView : MonoBehaviour
{
    //-------------------------------------------------------------------
    // 宣言部

    // HintList
    [SerializeField] PopupHintListView _hListScript;

    // ボタンに紐付けるヒントNo.
    private int _hintId;


    //-------------------------------------------------------------------
    // メソッド部

    // Awake
    // Awakeは初期化処理用に使います。
    void Awake()
    {
    }


    void Start ()
    {
	
	}
	

    // 表示制御
    public void InitDisp (int hId, GameObject listObj)
    {
        // InitDisp must run before ClickThis. Otherwise _hListScript holds only its inspector
        // value, if any.
        _hListScript = listObj.GetComponent<PopupHintListView>();
        _hintId = hId;
    }


    public void ClickThis()
    {
        _hListScript.ClickHintBtn(_hintId);
    }
}
