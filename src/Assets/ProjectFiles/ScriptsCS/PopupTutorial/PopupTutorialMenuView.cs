/*
 * Tutorial menu popup that plays a sound on start and closes through the base popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTutorialMenuView : PopupMenuBaseView {

	protected override void Awake() {
		base.Awake ();
	}

	void Start() {
		AudioManager.Instance.PlaySE ("common_9");
	}

	public override void ClickCloseButton() {
		base.ClickCloseButton ();
	}
}
