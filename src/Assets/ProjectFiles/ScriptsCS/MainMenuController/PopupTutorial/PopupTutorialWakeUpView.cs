/*
 * Tutorial popup that plays a sound on start and turns its close button's Button component back on
 * after a delay.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

public class PopupTutorialWakeUpView : PopupMenuBaseView {

	protected override void Awake() {
		base.Awake ();
	}

	void Start() {
		AudioManager.Instance.PlaySE ("common_9");
		// The emitted position is ignored, so only the 1500 ms delay matters.
		Observable.Return(transform.position).Delay(System.TimeSpan.FromMilliseconds(1500d)).Subscribe(_ => {
            this._closeButton.GetComponent<Button>().enabled = true;
			return;
		});
	}
}
