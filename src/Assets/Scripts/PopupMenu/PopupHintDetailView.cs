using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System.Net.NetworkInformation;
using ExcelGameData;

/// <summary>
/// ヒント詳細のポップアップビュー
/// </summary>
public class PopupHintDetailView : PopupFadeBaseView {

	private	HintList		_hInfo;						// ヒント情報

	[SerializeField] GameObject		_title;				// タイトル
	[SerializeField] GameObject		_hintListObj;		// ヒントリスト画面ビューオブジェクト
	[SerializeField] GameObject		_hintText;			// ヒント表記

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
	public void InitDisp( int hId, GameObject beforePopup) {

		// Must hold a PopupHintListView, because FinishedClosePopupAnimation fetches that
		// component from it.
		_hintListObj = beforePopup;

		_hInfo = ExcelDataController.GetInstance().GetHintDataByhintId( hId );

		_title.GetComponent<Text>().text = _hInfo.title;
		// Two blank lines pad the description above and below.
		_hintText.GetComponent<Text>().text = "\n\n" + _hInfo.description + "\n\n";

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_24");
	}

	

	/// <summary>
	/// Refreshes the hint list behind before this popup goes away, so InitDisp must have set
	/// _hintListObj first.
	/// </summary>
	public void FinishedClosePopupAnimation () {
		_hintListObj.GetComponent<PopupHintListView>().InitDisp(null);
		Destroy(this.gameObject);
	}

}
