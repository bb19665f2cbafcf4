/*
 * Drives the in-game canvas. Each HUD method reads current values from PlayerDataController and
 * master data and redraws one element. InitInterFace redraws all of them on Start, and other code
 * calls the single methods after changing state. The dialog and popup methods build objects
 * through MainManageController's popup factory and hand them to SetMainPopup for placement. Where
 * needed, they then pass arguments to the created view's InitDisp.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI管理ビュー（CanvasUI）
/// HUD（体力ゲージ・マガタマ数・装備アイテム・ジョイスティック・メニューボタン）と、ダイアログ・ポップアップの表示
/// </summary>
public class UIManageView : MonoBehaviour
{
	public delegate void EventCallBack();

	// 表示中のダイアログが消えた後に実行するメソッド
	public EventCallBack dispFinishMethod;
	// 表示中のダイアログ
	public GameObject touchMsg;

	// UIの画像（ボタン・選択肢）
	public Sprite[] mainUISprites;
	// 日数の画像（day_1～day_7）
	public Sprite[] mainUISprites2;

	// 体力ゲージ（Slider）
	[SerializeField] GameObject _powerGauge;
	// マガタマ数（Text）
	[SerializeField] GameObject _magCount;
	// 装備中アイテム（Image）
	[SerializeField] GameObject _equipItem;
	// ジョイスティック（A:カメラ注視 B:カメラ正面）
	[SerializeField] GameObject _joyStickA;
	[SerializeField] GameObject _joyStickB;

	// タッチを止めるレイヤー
	GameObject _blockLayer;
	/// <summary>
	/// Found by name in Awake, so a GameObject named MainManageController must exist first; every
	/// dialog and popup method goes through it.
	/// </summary>
	MainManageController _mmc;

	void Awake()
	{
		_mmc = GameObject.Find("MainManageController").GetComponent<MainManageController>();
	}

	void Start()
	{
		InitInterFace();
	}

	PopupMainFactory Factory()
	{
		// The factory is fetched on every call, not cached.
		return _mmc.GetPopupFactory();
	}

	//---------------------------------------------------------------------------------------------
	// HUD

	public void InitInterFace()
	{
		InitDispPower();
		InitMagCount();
		InitDispItem();
		InitJoyStick();
	}

	public void InitDispPower()
	{
		// The slider shows the share of the maximum, so power at half of MAX_POWER sets 0.5.
		_powerGauge.GetComponent<Slider>().value = PlayerDataController.GetInstance().power / Define.MAX_POWER;
	}

	// 体力を指定の値にしてゲージを更新する
	public void SubDispPower(float newPower)
	{
		PlayerDataController pdc = PlayerDataController.GetInstance();
		// Passes the difference as the amount, so power 80 and newPower 60 pass 20, and a newPower
		// above the current power passes a negative amount. The gauge then shows whatever power
		// SubPower leaves.
		pdc.SubPower(pdc.power - newPower);
		InitDispPower();
	}

	public void InitMagCount()
	{
		_magCount.GetComponent<Text>().text = PlayerDataController.GetInstance().GetMagCount().ToString();
	}

	public void InitDispItem()
	{
		ClassHasItem equip = PlayerDataController.GetInstance().GetEquipHasItem();
		// The image is hidden when nothing is equipped and shown otherwise.
		_equipItem.SetActive(null != equip);
		if (null == equip) {
			return;
		}
		ExcelGameData.ItemInfo info = ExcelDataController.GetInstance().GetItemByItemId(equip.itemId);
		// Loads every sprite in the item's atlas and picks the one named item_<itemId>, so item 12
		// picks item_12. With no such sprite, the image gets null.
		Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/" + info.atlasName);
		_equipItem.GetComponent<Image>().sprite = System.Array.Find(sprites, sprite => sprite.name.Equals("item_" + info.itemId));
	}

	// 操作タイプ（コンフィグ4）に合わせてジョイスティックを切り替える
	public void InitJoyStick()
	{
		bool gaze = PlayerDataController.GetInstance().GetConfigData(Define.CONFIG_KEY_CONTROL);
		// Exactly one joystick is active: A when the flag is true, B when it is false.
		_joyStickA.SetActive(gaze);
		_joyStickB.SetActive(!gaze);
	}

	//---------------------------------------------------------------------------------------------
	// ダイアログ・レイヤー

	// メッセージダイアログ（2Dは2D画面の上、3DはCanvasMainPopup）。cbがあればダイアログが消えた後に実行する
	public void DispMsgDialog(string msg, string mode, EventCallBack cb = null)
	{
		// Only one dialog is held at a time, so a new one destroys the previous one.
		if (null != touchMsg) {
			Destroy(touchMsg);
		}
		touchMsg = Factory().CreateMsgDialog();
		// Only the exact string "2D" selects the 2D canvas, and anything else goes to the main
		// popup canvas. Passing false keeps the local values, and the next line centres the dialog
		// on its parent.
		touchMsg.transform.SetParent(mode.Equals("2D") ? _mmc.canvasScene2d.transform : _mmc.canvasMainPopup.transform, false);
		touchMsg.transform.localPosition = Vector3.zero;
		// Replaces any callback left by an earlier dialog, with null when none is given, so that
		// earlier callback no longer runs through this field.
		dispFinishMethod = cb;
		// The second argument tells the view whether a callback is waiting.
		touchMsg.GetComponent<DialogMsgView>().InitDisp(msg, null != cb);
	}

	public void DispFadeLayer(EventCallBack cb)
	{
		// cb goes to the fade animation, so when it runs is decided by FadeLayerView.
		_mmc.SetMainPopup(Factory().CreateBlockLayerFade()).GetComponent<FadeLayerView>().StartAnimation(cb);
	}

	public void DispBlockLayer()
	{
		// At most one block layer exists, so a second call does nothing while one is set.
		if (null != _blockLayer) {
			return;
		}
		_blockLayer = _mmc.SetMainPopup(Factory().CreateBlockLayer());
	}

	public void DestroyBlockLayer()
	{
		Destroy(_blockLayer);
		// Clearing the reference lets the next DispBlockLayer create a new layer.
		_blockLayer = null;
	}

	//---------------------------------------------------------------------------------------------
	// 画面・ポップアップ

	// チュートリアル表示（見たことを記録する）
	public void DispTutorialPopup(int tId)
	{
		_mmc.SetMainPopup(Factory().CreatePopupTutorial(tId));
		// Recorded and saved to the no-delete data at once, so the view survives a new game.
		PlayerDataController.GetInstance().SetTutorialData(tId);
		SaveLoadController.GetInstance().NoDeleteDataSave();
	}

	public void DispTutorialPopupAll()
	{
		// Shows tutorial 0 without recording anything.
		_mmc.SetMainPopup(Factory().CreatePopupTutorial(0));
	}

	public void DispPleaseRecovery()
	{
		_mmc.SetMainPopup(Factory().CreatePopupPleaseRecovery());
	}

	public void DispIAPSuccessPopup(int plus)
	{
		_mmc.SetMainPopup(Factory().CreatePopupIAPSuccess()).GetComponent<PopupIAPSuccessView>().InitDisp(plus);
	}

	public void DispSceneDaysBegin()
	{
		_mmc.SetMainPopup(Factory().CreateSceneDaysBegin());
	}

	public void DispShadowEvent()
	{
		_mmc.SetMainPopup(Factory().CreateSceneTerror("shadow"));
	}

	public void DispBlinkLightEvent()
	{
		_mmc.SetMainPopup(Factory().CreateSceneTerror("blink_light"));
	}

	public void ClickRealPart()
	{
		// Shows the real part for the current day number.
		_mmc.SetMainPopup(Factory().CreateSceneRealPart()).GetComponent<SceneRealPartView>().InitDisp(PlayerDataController.GetInstance().daysData);
	}

	// コンフィグ（hideTuto:チュートリアルから開いたときはチュートリアル・タイトルへボタンを止める）
	public void ClickMenuConfig(bool hideTuto)
	{
		GameObject obj = _mmc.SetMainPopup(Factory().CreatePopupMenuConfig());
		if (hideTuto) {
			obj.GetComponent<PopupMenuConfigView>().HideTutorialBtn();
		}
	}

	public void ClickNewGameConfirm(GameObject behind)
	{
		_mmc.SetMainPopup(Factory().CreatePopupNewGameConfirm()).GetComponent<PopupConfirmNewGameView>().InitDisp(behind);
	}

	public void ClickDaysStartConfirm(GameObject behind)
	{
		_mmc.SetMainPopup(Factory().CreatePopupDaysStartConfirm()).GetComponent<PopupConfirmDaysStartView>().InitDisp(behind);
	}

	public void ClickSkipTutorialConfirm()
	{
		_mmc.SetMainPopup(Factory().CreatePopupConfirmSkipTutorial());
	}

	public void ClickBackTitle(GameObject behind)
	{
		_mmc.SetMainPopup(Factory().CreatePopupBackTitle()).GetComponent<PopupConfirmBackTitleView>().InitDisp(behind);
	}

	public void ClickContinueMagatama(GameObject behind)
	{
		_mmc.SetMainPopup(Factory().CreatePopupContinueMagatama()).GetComponent<PopupContinueMagatamaView>().InitDisp(behind);
	}

	public void ClickPurchase(GameObject behind)
	{
		_mmc.SetMainPopup(Factory().CreatePopupPurchase()).GetComponent<PopupPurchaseView>().InitDisp();
	}

	public void ClickPowerMagatama(GameObject behind)
	{
		_mmc.SetMainPopup(Factory().CreatePopupPowerMagatama()).GetComponent<PopupPowerMagatamaView>().InitDisp(behind);
	}

	public void ClickHintList(GameObject behind)
	{
		_mmc.SetMainPopup(Factory().CreatePopupHintList()).GetComponent<PopupHintListView>().InitDisp(behind);
	}

	public void ClickHintDetail(int hId, GameObject listObj)
	{
		_mmc.SetMainPopup(Factory().CreatePopupHintDetail()).GetComponent<PopupHintDetailView>().InitDisp(hId, listObj);
	}

	public void ClickHintConfirm(int hId, GameObject listObj)
	{
		_mmc.SetMainPopup(Factory().CreatePopupHintConfirm()).GetComponent<PopupHintConfirmView>().InitDisp(hId, listObj);
	}

	//---------------------------------------------------------------------------------------------
	// HUDのメニューボタン

	public void ClickMenuItem()
	{
		// The menu-open sound plays before the popup is built; each HUD menu button does the same.
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_MENU_OPEN);
		_mmc.SetMainPopup(Factory().CreatePopupMenuItem()).GetComponent<PopupMenuItemView>().InitDisp();
	}

	public void ClickMenuMap()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_MENU_OPEN);
		_mmc.SetMainPopup(Factory().CreatePopupMenuMap()).GetComponent<PopupMenuMapView>().InitDisp();
	}

	public void ClickMenuMagatama()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_MENU_OPEN);
		_mmc.SetMainPopup(Factory().CreatePopupMenuMagatama()).GetComponent<PopupMenuMagatamaView>().InitDisp();
	}

	public void ClickMenuHistory()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_MENU_OPEN);
		_mmc.SetMainPopup(Factory().CreatePopupMenuHistory()).GetComponent<PopupMenuHistoryView>().InitDisp();
	}

	// アーカイブ（eodFlg:一日の終わりの画面から開いたとき）
	public void ClickMenuArchive(bool eodFlg)
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE(Define.SE_MENU_OPEN);
		_mmc.SetMainPopup(Factory().CreatePopupMenuArchive()).GetComponent<PopupMenuArchiveView>().InitDisp();
	}
}
