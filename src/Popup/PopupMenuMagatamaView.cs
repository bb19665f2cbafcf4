/*
 * Shows the magatama menu. InitDisp writes the held count, enables the movie button only while
 * movieFlg is false, and shows a banner ad that ClickCloseButton hides again. The recovery, hint
 * list and purchase buttons pass this popup's GameObject to _uiView, so the next popup can refer
 * back to it. Start sets the pause flag.
 */
using System;
using UnityEngine;
using UniRx;
using UnityEngine.UI;

/// <summary>
/// マガタマ画面View.
/// </summary>
public class PopupMenuMagatamaView : PopupMenuBaseView {
	[SerializeField]
	private GameObject _hasMagCount; // マガタマ所持数文言
	[SerializeField]
	private GameObject _movieBtn; // 動画再生ボタンオブジェクト

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
		// ポーズ処理
		PlayerDataController.GetInstance().pauseSts = true;
	}

	/// <summary>
	/// 画面初期化
	/// </summary>
	public void InitDisp() {
		DispMagCount();
		InitDispMovie();
		AdfurikunManageController.GetInstance().ShowAdfurikunBannerAd(0);
	}
	
	/// <summary>
	/// 動画表示ボタン初期化
	/// </summary>
	public void InitDispMovie() {
		if (!PlayerDataController.GetInstance().movieFlg) {
			// 動画を視聴していない
			_movieBtn.GetComponent<Button>().interactable = true;
		} else {
			_movieBtn.GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// マガタマ所持数表示
	/// </summary>
	public void DispMagCount() {
		// Public so PopupPurchaseView.ClickCloseButton can refresh this count after a purchase
		// popup closes.
		_hasMagCount.GetComponent<Text>().text = "マガタマ所持数：" + Common.ConvertToFullWidth(
			PlayerDataController.GetInstance().GetMagCount().ToString());
	}

	/// <summary>
	/// 「回復する」ボタンクリック時処理
	/// </summary>
	public void ClickRecovery() {
		_uiView.ClickPowerMagatama(gameObject);
	}

	/// <summary>
	/// 「謎の香り」ボタンクリック時処理
	/// </summary>
	public void ClickHintList() {
		_uiView.ClickHintList(gameObject);
	}

	/// <summary>
	/// 「マガタマを増やす」ボタンクリック
	/// </summary>
	public void ClickPurchase() {
		_uiView.ClickPurchase(gameObject);
	}

	/// <summary>
	/// 「動画を見る」ボタン押下イベント
	/// </summary>
	public void ClickMovie() {
		// Records the time and sets movieFlg before the ad, so InitDispMovie disables the button
		// next time. CalculateRecoverySec runs after the time is stored. Closing afterwards also
		// hides the banner.
		PlayerDataController.GetInstance().movieRecovTime = System.DateTime.Now;
		PlayerDataController.GetInstance().movieFlg = true;
		_mmc.CalculateRecoverySec();
		UnityAdsController.GetInstance().ShowRewardedAd();
		ClickCloseButton();
	}

	/// <summary>
	/// 閉じるボタンクリック
	/// </summary>
	public override void ClickCloseButton() {
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12", 0f);
		AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
	}
}
