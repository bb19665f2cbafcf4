/*
 * Confirmation popup for unlocking one hint with magatama. InitDisp keeps a reference to the hint
 * list popup behind it, loads the hint, and shows both its cost and the player's count. It uses
 * yes/no button images when the count covers the cost, and buy/back images when it does not.
 * ClickDecide checks the count again: if there is enough, it unlocks the hint, deducts the cost,
 * refreshes the UI and the list, saves, submits achievement 16 once every hint is unlocked, and
 * opens the hint detail; otherwise it opens purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using ExcelGameData;

/// <summary>
/// ヒントリストのポップアップビュー
/// </summary>
public class PopupHintConfirmView : PopupMenuBaseView {

	private	HintList		_hInfo;					// ヒント情報

	/// <summary>
	/// Must carry a PopupHintListView, because ClickDecide calls InitDisp on it and also passes it
	/// on to the detail popup.
	/// </summary>
	[SerializeField] GameObject _behindPopup;		// 後ろのポップアップオブジェクト

	[SerializeField] GameObject _noticeTxt;			// 「マガタマが足りません」表記
	[SerializeField] GameObject _useMag;			// 使用マガタマ数
	[SerializeField] GameObject _hasMagCount;		// 所持マガタマ数

	[SerializeField] GameObject _yesBtn;			// はい
	[SerializeField] GameObject _noBtn;				// いいえ
	

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake () {
		base.Awake();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start () {
		base.Start();
	}

	/// <summary>
	/// Inits the disp.
	/// </summary>
	/// <param name="hId">Hint id.</param>
	/// <param name="obj">Object.</param>
	public void InitDisp( int hId, GameObject obj ) {

		_behindPopup = obj;

		_hInfo = ExcelDataController.GetInstance().GetHintDataByhintId( hId );

		// マガタマ所持数表記
		DispMagCount();

		// 使用マガタマ表記
		_useMag.GetComponent<Text>().text = "×" + Common.ConvertToFullWidth(_hInfo.mag.ToString());


		// マガタマが足りる場合
		if( _hInfo.mag <= PlayerDataController.GetInstance().GetMagCount(0) ) {

			// ボタン画像設定
			_yesBtn.GetComponent<Image>().sprite = Array.Find(_uiView.mainUISprites, sprite => sprite.name.Equals("button_yes"));
			_noBtn.GetComponent<Image>().sprite = Array.Find(_uiView.mainUISprites, sprite => sprite.name.Equals("button_no"));

		}
		// マガタマが足りない場合
		else {

			// The notice is only switched on here; nothing in this class hides it again.
			_noticeTxt.SetActive( true );
			// ボタン画像設定
			_yesBtn.GetComponent<Image>().sprite = Array.Find(_uiView.mainUISprites, sprite => sprite.name.Equals("button_magatama_buy_2"));
			_noBtn.GetComponent<Image>().sprite = Array.Find(_uiView.mainUISprites, sprite => sprite.name.Equals("button_back"));

		}
		

	}

	/// <summary>
	/// Disps the mag count.
	/// </summary>
	void DispMagCount() {
		_hasMagCount.GetComponent<Text>().text = "マガタマ所持数：" + Common.ConvertToFullWidth(PlayerDataController.GetInstance().GetMagCount(0).ToString());
	}

	/// <summary>
	/// Clicks the decide.
	/// </summary>
	public void ClickDecide() {

		// マガタマが足りる場合
		if( _hInfo.mag <= PlayerDataController.GetInstance().GetMagCount(0) ) {

			// ヒント取得処理
			PlayerDataController.GetInstance().SetHintUnlockData( _hInfo.hintId );

			// The unlock is stored before the cost is taken; with a cost of 3 and 5 held, 2
			// remain. The count is read again at click time, so any change since InitDisp decides
			// which branch runs.
			PlayerDataController.GetInstance().SubMagCount( _hInfo.mag );
			_uiView.InitMagCount();

			// Passing null keeps the list's existing behind-popup and rebuilds its rows, so the
			// newly unlocked hint shows as solved.
			_behindPopup.GetComponent<PopupHintListView>().InitDisp(null);

			// Both saves run after the unlock and the deduction, so the stored data includes them.
			SaveLoadController.GetInstance().AutoSave();
			SaveLoadController.GetInstance().NoDeleteDataSave();

			// ヒントすべて閲覧
			if( ExcelDataController.GetInstance().GetHintAllCount() <= PlayerDataController.GetInstance().GetHintUnlockDataAll().Count ) {
				// アチーブメント（ヒント全部ひらくよ！）
				AchieveManageController.GetInstance().SubmitAchievement( 16 );
			}
			
			// ヒント閲覧
			_uiView.ClickHintDetail( _hInfo.hintId, _behindPopup );
		}
		// 足りない場合
		else {
			// マガタマ購入処理
			_uiView.ClickPurchase(null);
		}

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_9");
		// Destroyed straight away, without the close animation, so FinishedClosePopupAnimation and
		// its pause reset do not run on this path.
		Destroy(this.gameObject);
	}

	/// <summary>
	/// Fs the close popup animation.
	/// </summary>
	public override void FinishedClosePopupAnimation ()
	{
		base.FinishedClosePopupAnimation ();
	}

	public override void ClickCloseButton() {
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27");
	}
}
