/*
 * Two-page tutorial popup: the first close press swaps page one for page two, and a second press
 * closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTutorialItemView : PopupMenuBaseView {

	[SerializeField]
	private GameObject _page1;
	[SerializeField]
	private GameObject _page2;

	[SerializeField]
	private int _nowPage = 1;

	protected override void Awake() {
		base.Awake ();
	}

	void Start() {
		this._page1.SetActive (true);
		AudioManager.Instance.PlaySE ("common_9");
	}

	/// <summary>
	/// A _nowPage other than 1, such as an inspector override, closes on the first press.
	/// </summary>
	public override void ClickCloseButton() {
		if (this._nowPage == 1) {
			this._page1.SetActive (false);
			this._page2.SetActive (true);
			this._nowPage++;
		} else {
			base.ClickCloseButton ();
		}
	}
}
