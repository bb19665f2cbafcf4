/*
 * Runs the item search popup opened from the item list. InitDisp loads the item row and icon and,
 * unless tapEventKind is "none", schedules the tap point to appear after 1.5 seconds. An extension
 * row overrides the image and text and turns tapping off. For two specific items, InitDisp may
 * start a delayed terror event. A tap reaches OnClick, which hides the close button and tap point,
 * shows touchText and, after 2.5 seconds, calls ExecItemTapEvent. That method grants an item or
 * file according to tapEventKind, refreshes the list popup passed to InitDisp, and destroys this
 * popup. The banner shown in Start is hidden by ExecItemTapEvent and ClickCloseButton.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// アイテムを探す画面View
/// </summary>
public class PopupSearchItemView : PopupFadeBaseView {
	private ExcelGameData.ItemInfo _itemInfo;
	[SerializeField]
	private GameObject _itemImage; // アイテム画像
	[SerializeField]
	private GameObject _itemDescription; // 説明文(初期値はタップするとオブジェクトが見つかるかもしれない)
	[SerializeField]
	private GameObject _touchPoint; // タップ判定オブジェクト
	[SerializeField]
	private GameObject _itemListObj; // アイテムリスト派生元オブジェクト初期化用
	/// <summary>
	/// True when an extension row exists. It blocks OnClick and keeps the tap point hidden even
	/// after the delayed show fires.
	/// </summary>
	private bool _exFlg;
	/// <summary>
	/// Subscription for the delayed tap point show. It is disposed in OnDestroy so its callback
	/// does not run once this popup is gone.
	/// </summary>
	private IDisposable _touchDelay;

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
		AdfurikunManageController.GetInstance().ShowAdfurikunBannerAd(0);
	}

	void OnDestroy() {
		if (null != _touchDelay) _touchDelay.Dispose();
	}

	void Update() {
		// Any press of the first mouse button or touch, anywhere on screen, spawns a tap effect at
		// that screen position.
		if (Input.GetMouseButtonDown(0)) {
			var pos = Input.mousePosition;
			Debug.Log("touch pos:" + pos);
			// タップ演出チラチラ
			GameObject zTapEffect = _mmc.GetPopupFactory().CreateTapEffect2D();
			zTapEffect.transform.SetParent(gameObject.transform, false);
			zTapEffect.transform.position = pos;
		}
	}

	/// <summary>
	/// タップ時処理
	/// </summary>
	public void OnClick() {
		Debug.Log("touch");
		// 予め設定された拡張アイテムか否か
		if (_exFlg) {
			return;
		}
		_closeButton.SetActive(false);
		_touchPoint.SetActive(false);
		_itemDescription.GetComponent<Text>().text = _itemInfo.touchText;
		// 意図的にアニメーションを微増させる
		Observable
			.Return(gameObject.transform.position)
			.Delay(TimeSpan.FromMilliseconds(2500))
			.Subscribe(p => {
				ExecItemTapEvent();
			});
	}

	/// <summary>
	/// 画面初期化
	/// </summary>
	/// <param name="itemId">表示するアイテムID</param>
	public void InitDisp(int itemId, GameObject beforePopup) {
		// beforePopup must carry a PopupMenuItemView, because ExecItemTapEvent calls it.
		_itemListObj = beforePopup;
		ExcelGameData.ItemInfo zIInfo = ExcelDataController.GetInstance().GetItemByItemId(itemId);
		this._itemInfo = zIInfo;
		Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/" + zIInfo.atlasName);
		_itemImage.GetComponent<Image>().sprite = System.Array.Find<Sprite>(sprites, (sprite) => sprite.name.Equals("item_" + zIInfo.itemId.ToString()));

		// タッチ判定のオブジェクトの位置を変更できるようにする
		// イベント用の接触判定かつ、テロップ由来でなければ、指示値の位置に動かす
		if (zIInfo.tapEventKind.Equals("none")) {
			// タップを必要としないタイプの場合は非表示
			_touchPoint.SetActive(false);
		} else {
			// 初めから判定箇所を表示してしまうと、遊びが無いように感じるので、意図的に1.5秒差をつける
			_touchPoint.SetActive(false);
			_touchDelay = Observable
				.Return(gameObject.transform.position)
				.Delay(TimeSpan.FromMilliseconds(1500))
				.Subscribe(p=> {
					// _exFlg is read when the timer fires, after the extension check below has
					// run, so extension items stay hidden.
					_touchPoint.SetActive(!_exFlg);
				});
			// The tap point is moved to the row's collider_pos x and y, with z set to 0.
			_touchPoint.transform.localPosition = new Vector3(zIInfo.collider_pos.x, zIInfo.collider_pos.y, 0);
		}

		// 拡張アイテムが存在する場合は、イベントフラグに
		// 紐づいた画像で差し替える
		ExcelGameData.ItemExtension zIEx = ExcelDataController.GetInstance().GetItemExtensionByItemId(zIInfo.itemId);
		if (null != zIEx) {
			_exFlg = true;
			Sprite[] spExs = Resources.LoadAll<Sprite>("Atlas/" + zIEx.atlasName);
			_itemImage.GetComponent<Image>().sprite = System.Array.Find<Sprite>(spExs, (sprite) => sprite.name.Equals(zIEx.resourceName));
			_itemDescription.GetComponent<Text>().text = zIEx.description;
			// 拡張アイテムはタップを必要としないタイプ
			_touchPoint.SetActive(false);
		}

		// 特定条件下の施設はテロップからアイテムを拾う
		if (Define.ITEM_BAG == zIInfo.itemId) {
			// カギ
			if(!PlayerDataController.GetInstance().GetTerrorEffectData(106)) {
				_mmc.emc.StartTerrorEventDelay(106, 1500, null);
			}
		} else if (Define.ITEM_WOODEN_DOLL == zIInfo.itemId) {
			// ミカン
			if(!PlayerDataController.GetInstance().GetTerrorEffectData(302)) {
				_mmc.emc.StartTerrorEventDelay(302, 1000, null);
			}
		}
	}

	/// <summary>
	/// アイテムを探す成功
	/// </summary>
	public void ExecItemTapEvent() {
		GameObject zObj = null;
		// "item" grants the item given by tapEventId, "archive" grants the file given by
		// tapEventId, and any other value grants nothing but still closes the popup.
		switch(_itemInfo.tapEventKind) {
		case "item":
			// アイテムを入手した
			zObj = _mmc.GetPopupFactory().CreatePopupGetItem();
			zObj.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			zObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			ExcelGameData.ItemInfo zItemInfo = ExcelDataController.GetInstance().GetItemByItemId(_itemInfo.tapEventId);
			zObj.GetComponent<PopupGetItemView>().InitDisp(zItemInfo, null);
			// When deleteDays is 0, the searched item is removed from the held items right away.
			if (0 == _itemInfo.deleteDays) {
				// テロップで手に入らない場合はこの時点で入手済みアイテムから削除する
				_mmc.DeleteItem(_itemInfo.itemId);
			}
			// アイテムリストを再表示
			_itemListObj.GetComponent<PopupMenuItemView>().DispItemList();
			_itemListObj.GetComponent<PopupMenuItemView>().detailObj.SetActive(false);
			break;
		case "archive":
			// ファイルを入手した
			zObj = _mmc.GetPopupFactory().CreatePopupGetFile();
			zObj.transform.SetParent(_mmc.canvasMainPopup.transform, false);
			zObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			ExcelGameData.FileInfo zFileInfo = ExcelDataController.GetInstance().GetFileByFileId(_itemInfo.tapEventId);
			zObj.GetComponent<PopupGetFileView>().InitDisp(zFileInfo, null);
			if (0 == _itemInfo.deleteDays) {
				// テロップで手に入らない場合はこの時点で入手済みアイテムから削除する
				_mmc.DeleteItem(_itemInfo.itemId);
			}
			// アイテムリストを再表示
			_itemListObj.GetComponent<PopupMenuItemView>().DispItemList();
			_itemListObj.GetComponent<PopupMenuItemView>().detailObj.SetActive(false);
			break;
		default:
			break;
		}
		// Runs for every tapEventKind, so the search popup always closes after the tap event.
		Destroy(gameObject);
		AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
	}

	/// <summary>
	/// クローズポップアップアニメーション終了時処理
	/// </summary>
	public void FinishedClosePopupAnimation() {
		Destroy(gameObject);
	}

	/// <summary>
	/// 閉じるボタンクリック
	/// </summary>
	public override void ClickCloseButton() {
		base.ClickCloseButton();
		AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12", 0f);
	}
}
