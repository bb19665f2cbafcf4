/*
 * Confirms spending two magatama to refill power. InitDisp stores the popup it came from and shows
 * the held count. With at least two held, it shows the power gauge with yes and no sprites;
 * otherwise it shows the notice text with buy and back sprites. ClickDecide repeats the count
 * check, so it either spends and refills or moves to purchase. In both cases it destroys itself,
 * clears the pause flag and hides the banner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

public class PopupPowerMagatamaView : PopupMenuBaseView {
	[SerializeField]
	private GameObject _behindPopup; // 派生元のポップアップ
	[SerializeField]
	private GameObject _noticeTxt; // 用途と金額を表示してるテキスト
	[SerializeField]
	private GameObject _power; // パワーゲージ
	[SerializeField]
	private GameObject _hasMagCount; // 所持数
	[SerializeField]
	private GameObject _yesBtn; // 決定ボタン
	[SerializeField]
	private GameObject _noBtn; // キャンセルボタン

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
	}

	/// <summary>
	/// 画面初期化
	/// </summary>
	public void InitDisp(GameObject obj) {
		_behindPopup = obj;
		DispMagCount();
		// A count of 2 takes the gauge branch; a count of 1 takes the notice branch.
		if (2 <= PlayerDataController.GetInstance().GetMagCount()) {
			_power.SetActive(true);
			DispPower();
			// Button sprites are looked up by name in _uiView.mainUISprites; Array.Find gives null
			// if the name is missing.
			_yesBtn.GetComponent<Image>().sprite = System.Array.Find<Sprite>(_uiView.mainUISprites, (sprite) => sprite.name.Equals("button_yes"));
			_noBtn.GetComponent<Image>().sprite = System.Array.Find<Sprite>(_uiView.mainUISprites, (sprite) => sprite.name.Equals("button_no"));
		} else {
			_noticeTxt.SetActive(true);
			_yesBtn.GetComponent<Image>().sprite = System.Array.Find<Sprite>(_uiView.mainUISprites, (sprite) => sprite.name.Equals("button_magatama_buy_2"));
			_noBtn.GetComponent<Image>().sprite = System.Array.Find<Sprite>(_uiView.mainUISprites, (sprite) => sprite.name.Equals("button_back"));
		}
	}

	/// <summary>
	/// マガタマ所持数表示
	/// </summary>
	private void DispMagCount() {
		_hasMagCount.GetComponent<Text>().text = "マガタマ所持数：" + Common.ConvertToFullWidth(
			PlayerDataController.GetInstance().GetMagCount().ToString());
	}

	/// <summary>
	/// パワーゲージ表示
	/// </summary>
	private void DispPower() {
		// Power is divided by 100 for the slider, so power 50 gives 0.5.
		float zSliderPow = PlayerDataController.GetInstance().power / 100f;
		_power.transform.FindChild("Slider").GetComponent<Slider>().value = zSliderPow;
	}

	/// <summary>
	/// 決定ボタン押下処理
	/// </summary>
	public void ClickDecide() {
		// マガタマが所持数が足りていれば、ポップアップを閉じて回復処理、2消費
		// 足りていなければ、マガタマを増やすポップアップ画面へ移行
		if (2 <= PlayerDataController.GetInstance().GetMagCount()) {
			// Refills by 100 and redraws the gauge, subtracts two and redraws the count, and
			// destroys the popup behind. The save calls come last, so they include the spend.
			PlayerDataController.GetInstance().PlusPower(100f);
			_uiView.InitDispPower();
			PlayerDataController.GetInstance().SubMagCount(2);
			_uiView.InitMagCount();
			Destroy(_behindPopup);
			SaveLoadController.GetInstance().AutoSave();
			SaveLoadController.GetInstance().NoDeleteDataSave();
		} else {
			// Not enough magatama: the purchase popup opens with _behindPopup, which stays alive
			// in this branch.
			_uiView.ClickPurchase(_behindPopup);
		}
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_9", 0f);
		// Both branches reach this point, so this popup always closes and the pause flag is
		// cleared.
		Destroy(gameObject);
		PlayerDataController.GetInstance().pauseSts = false;
		AdfurikunManageController.GetInstance().HideAdfurikunBannerAd(0);
	}

	public override void FinishedClosePopupAnimation() {
		base.FinishedClosePopupAnimation();
	}

	/// <summary>
	/// 閉じるボタンクリック
	/// </summary>
	public override void ClickCloseButton() {
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0f);
	}
}
