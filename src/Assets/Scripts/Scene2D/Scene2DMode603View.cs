/*
 * Shows a dark 2D scene whose shade is cleared when a hand light is equipped, and answers a press
 * on the shade with a message chosen by that lighting state.
 */
using UnityEngine;

/**
 * ＠クラス概要 SencenMode603に用いるViewクラス
 *
 * > SencenMode603のシーン起動直後のイベントを管理する。
 */

public class Scene2DMode603View : Scene2DModeView 
{
	[SerializeField]
	GameObject _bathRoom2d;

	[SerializeField]
	GameObject _shade;

    [SerializeField]
    GameObject _pinkLayer;

    [SerializeField]
	int _nowOrder;
	[SerializeField]
	int _eId;

	[SerializeField]
	int _sId;

	[SerializeField]
	bool _brightness;

	public Scene2DMode603View()
	{
	}

    /// <summary>
    /// 初期化が実行される前に実行される。
    /// いくつかのSingletonは、Start()のタイミングで実行されヌルポになることが確認されている。
    /// Start系統の処理は基本的にAwake内に書く。
    /// </summary>
    protected override void Awake()
	{
		base.Awake();

		_nowOrder = 1;
		_sId = 603;
		_eId = 603;
	}

    /// <summary>
    /// 初期化を行う際に実行されるメソッド
    /// </summary>
    protected override void Start()
    {
        base.Start();
        // The null check guards the itemId read on the second GetEquipHasItem call.
        if (PlayerDataController.GetInstance().GetEquipHasItem() != null && PlayerDataController.GetInstance().GetEquipHasItem().itemId == Define.ITEM_HAND_LIGHT)
        {
            //明るくする
            _shade.GetComponent<UnityEngine.UI.Image>().color = new Color(0f, 0f, 0f, 0f);
            // A zero-alpha shade lets the scene show through, with a translucent red tint laid on
            // top.
            _pinkLayer.GetComponent<UnityEngine.UI.Image>().color = new Color(0.64f, 0.15f, 0.15f, 0.23f);
            _brightness = true;
        }
    }

	public void PressShade()
	{
		int eventType = 0;
		if (_brightness){
			eventType = 3;
		}else{
			eventType = 2;
		}

		// Event type 3 is used for the lit scene and 2 for the dark one; only the first entry is
		// shown, so the list must not be empty.
		var eList = ExcelDataController.GetInstance().GetEventListByEventId(_eId, eventType);
		var eveData = eList [0];
		_mmc.umView.DispMsgDialog(eveData.msg, EXT_2D);
	}


	public void FinishThisEvent()
	{
		_mmc.umView.DestroyBlockLayer();
		_mmc.umView.dispFinishMethod = null;
		_animScript.SetBool("isClosed", true);
	}

}
