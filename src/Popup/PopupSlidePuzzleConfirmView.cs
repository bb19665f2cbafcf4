/*
 * Confirms spending five magatama to solve the slide puzzle. InitDisp stores the object it came
 * from, shows the held count and the fixed cost of five, and enables the yes button only when at
 * least five are held. ClickDecide checks again, calls ClearPuzzle on that object's
 * Scene2DMode303View, subtracts five and refreshes the main UI count, then destroys itself in
 * either case.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// マガタマを消費してスライドパズルを解くポップアップ
/// </summary>
public class PopupSlidePuzzleConfirmView : PopupMenuBaseView {
	private ExcelGameData.HintList _hInfo;
	[SerializeField]
	private GameObject _rootObj; // 派生元
	[SerializeField]
	private GameObject _noticeTxt; // 用途と金額を表示してるテキスト
	[SerializeField]
	private GameObject _useMag; // 必要マガタマ数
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
		_rootObj = obj;
		DispMagCount();
		_useMag.GetComponent<Text>().text = "×" + Common.ConvertToFullWidth(5.ToString());
		// Holding 5 enables yes with the yes and no sprites. Holding 4 shows the notice, disables
		// yes and uses the back sprite, leaving the yes sprite unchanged.
		if (5 <= PlayerDataController.GetInstance().GetMagCount()) {
			//マガタマが足りているのでyesボタンにインタラクティブを持たす
			_yesBtn.GetComponent<Button>().interactable = true;
			_yesBtn.GetComponent<Image>().sprite = System.Array.Find<Sprite>(_uiView.mainUISprites, (sprite) => sprite.name.Equals("button_yes"));
			_noBtn.GetComponent<Image>().sprite = System.Array.Find<Sprite>(_uiView.mainUISprites, (sprite) => sprite.name.Equals("button_no"));
		} else {
			_noticeTxt.SetActive(true);
			_yesBtn.GetComponent<Button>().interactable = false;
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
	/// 決定ボタン押下処理
	/// </summary>
	public void ClickDecide() {
		// マガタマが所持数が足りていれば5を消費して、ミニゲームスライドパズルを解く
		if (5 <= PlayerDataController.GetInstance().GetMagCount()) {
			// _rootObj must carry a Scene2DMode303View. The puzzle is cleared before the five are
			// subtracted.
			_rootObj.GetComponent<Scene2DMode303View>().ClearPuzzle();
			PlayerDataController.GetInstance().SubMagCount(5);
			_uiView.InitMagCount();
		}
		// Reached whether or not the spend happened, so the popup closes either way.
		Destroy(gameObject);
	}

	public override void FinishedClosePopupAnimation() {
		base.FinishedClosePopupAnimation();
	}
}
