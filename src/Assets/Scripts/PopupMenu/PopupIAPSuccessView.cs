using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System.Net.NetworkInformation;
/// <summary>
/// Shows how many magatama a purchase granted.
/// </summary>
public class PopupIAPSuccessView : PopupMenuBaseView {

	[SerializeField] private GameObject _cnt;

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

	public void InitDisp(int getMag){
		// The amount is shown through Common.ConvertToFullWidth, the same way the other magatama
		// counts are shown.
		_cnt.GetComponent<Text>().text = Common.ConvertToFullWidth(getMag.ToString());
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
		// The sound plays only after the base close has started.
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27");
	}

}
