/*
 * Tutorial search popup that only plays a sound on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTutorialSearchView : PopupMenuBaseView {

	protected override void Awake() {
		base.Awake ();
	}

	void Start() {
		AudioManager.Instance.PlaySE ("common_9");
	}
}
