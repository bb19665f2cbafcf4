using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using System.Net.NetworkInformation;

/// <summary>
/// ポップアップメニューの基底ビュー
/// </summary>
public class PopupMenuBaseView : MonoBehaviour {

	public delegate void EventFinishedCallBack ();					// コールバックメソッドのデリゲート

	[SerializeField] protected GameObject	_closeButton;			// ポップアップを消すときはこれをfalseに
	[SerializeField] protected PopupMainFactory _pmFactory;			// ファクトリクラス

	protected Animator 			_animScript;						// ポップアップのAnimatorコンポーネント
	protected MainManageController	_mmc;							// MainManageControllerクラスのインスタンス
	protected UIManageView		_uiView;							// UIManageViewクラスのインスタンス

	public EventFinishedCallBack eventFinishedMethod;				// ポップアップ終了後に実行するメソッド

	protected GoogleAnalyticsV4 _analytics;							// Analyticsクラス

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected virtual void Awake () {
		// A scene object named "MainManageController" must exist, or GameObject.Find returns null
		// and this line throws.
		_pmFactory		= GameObject.Find("MainManageController").gameObject.GetComponent<PopupMainFactory>();
		_mmc 			= GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();

		// CanvasUI is optional, and _uiView stays null without it, so subclasses that use _uiView
		// need it present.
		if( null != GameObject.Find("CanvasUI") ) {
			_uiView 		= GameObject.Find("CanvasUI").gameObject.GetComponent<UIManageView>();
		}

		_animScript		= GetComponent<Animator>();
		// A scene object named "GAv4" is required, just as MainManageController is.
		_analytics 		= GameObject.Find ("GAv4").gameObject.GetComponent<GoogleAnalyticsV4>();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected virtual void Start () {
		// とじるボタンサイズ調整
		if( null != _closeButton ) {
			_closeButton.GetComponent<Image>().SetNativeSize();
		}
	}

	/// <summary>
	/// 閉じるときのテラーエフェクト
	/// </summary>
	protected virtual void CloseTerrorEffect () {
	
		// 発生確率です
		int rand = UnityEngine.Random.Range(1, 100);
		// Random.Range with int arguments excludes the maximum, so rand is 1 to 99, and only 96 to
		// 99 go on, which is 4 in 99.
		if( rand <= 95 ) return;

		// DAY7
		if( PlayerDataController.GetInstance().daysData == 7 ) {
			// Only on day 7 does this start terror event 902 with a 2000.0f delay.
			_mmc.emc.StartTerrorEventDelay( 902, 2000.0f, gameObject );
		}
	}
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
	}

	/// <summary>
	/// Clicks the close button.
	/// </summary>
	public virtual void ClickCloseButton () {
		if ( null != _closeButton ) {
			// The Button is disabled but the object stays visible, which stops repeated clicks
			// while the close animation plays.
			_closeButton.GetComponent<Button>().enabled = false;
			// とじるボタンオフにしないで残しておくことで、連続クリックを防ぐ
		}

		Debug.Log("close base popup");

		// Closing only sets the Animator flag, and the object is not destroyed here.
		_animScript.SetBool ("isClosed", true);
	}

	/// <summary>
	/// Fs the close popup animation.
	/// </summary>
	public virtual void FinishedClosePopupAnimation () {
		// Destroy takes effect after this frame, so the line below still runs, and pauseSts is
		// cleared on every close that reaches this method.
		Destroy ( gameObject );

		PlayerDataController.GetInstance().pauseSts = false;
	}
}
