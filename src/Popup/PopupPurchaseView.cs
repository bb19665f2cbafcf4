/*
 * Lists magatama products for purchase. Awake copies every entry of WebManageController.productDic
 * into InAppPurchaseController through SetPurCountData before any InitDisp. InitDisp then gives
 * each active PurchaseMagatamaView child its purchase data together with this popup. Closing
 * refreshes the count in an open PopupMenuMagatamaView.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// マガタマ購入ポップアップ
/// </summary>
public class PopupPurchaseView : PopupFadeBaseView {
	[SerializeField]
	private GameObject _contentsObj; // scrollView内容物
	[SerializeField]
	private GameObject _hasMagCount; // マガタマ所持数
	private bool _closePause;

	protected override void Awake() {
		base.Awake();

		foreach(KeyValuePair<string, int> entry in WebManageController.GetInstance().productDic) {
			InAppPurchaseController.GetInstance().SetPurCountData(entry.Key, entry.Value);
			Debug.Log("product key:"+ entry.Key + " value:" + entry.Value);
		}
	}

	protected override void Start() {
		base.Start();
	}

	/// <summary>
	/// 画面初期化
	/// </summary>
	public void InitDisp(bool pFlg = false) {
		_closePause = pFlg;
		DispMagCount();
		foreach(Transform child in _contentsObj.transform) {
			// Children without a PurchaseMagatamaView, or inactive ones, are skipped. A product
			// whose GetPurData returns null leaves its child uninitialized.
			if (null != child.gameObject.GetComponent<PurchaseMagatamaView>()) {
				if (child.gameObject.activeSelf) {
					Debug.Log("product_id:" + child.gameObject.GetComponent<PurchaseMagatamaView>().productId);
					InAppPurchaseController.PurchaseDataClass zPurClassData = new InAppPurchaseController.PurchaseDataClass();
					zPurClassData = InAppPurchaseController.GetInstance().GetPurData(child.gameObject.GetComponent<PurchaseMagatamaView>().productId);
					if (null != zPurClassData) {
						child.gameObject.GetComponent<PurchaseMagatamaView>().InitPurchaseInfo(zPurClassData, gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// マガタマ所持数表示
	/// </summary>
	public void DispMagCount() {
		_hasMagCount.GetComponent<Text>().text = "マガタマ所持数：" + Common.ConvertToFullWidth(
			PlayerDataController.GetInstance().GetMagCount().ToString());
	}

	/// <summary>
	/// クローズポップアップアニメーション終了時処理
	/// </summary>
	public void FinishedClosePopupAnimation() {
		// Removes the popup once the close animation has finished.
		Destroy(gameObject);
	}

	/// <summary>
	/// 閉じるボタンクリック
	/// </summary>
	public override void ClickCloseButton() {
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12", 0f);
		// マガタマ所持数を更新
		if (null != _mmc.canvasMainPopup.transform.FindChild("PopupMenuMagatama")) {
			_mmc.canvasMainPopup.transform.FindChild("PopupMenuMagatama").
			gameObject.GetComponent<PopupMenuMagatamaView>().DispMagCount();
		}
	}
}
