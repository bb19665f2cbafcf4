/*
 * Recovery prompt popup. Its Start sets recvNotice, which PopupMenuItemView.DispPleaseRecovery
 * checks so the prompt is not shown again. Closing plays a sound after the base close.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;

/// <summary>
/// マガタマ回復視聴促進
/// </summary>
public class PopupPleaseRecoveryView : PopupMenuBaseView {
	[SerializeField]
	private GameObject _behindPopup; // 派生元のポップアップ

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
		PlayerDataController.GetInstance().recvNotice = true;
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
