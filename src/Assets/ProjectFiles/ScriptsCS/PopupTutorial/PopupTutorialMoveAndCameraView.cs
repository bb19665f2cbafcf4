using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// Eight-page tutorial. Each close or next moves one page on, and closing page 8 finishes the
/// tutorial room.
/// </summary>
public class PopupTutorialMoveAndCameraView : PopupMenuBaseView {

	public GameObject tutoRoom;

	[SerializeField]
	private GameObject _page1;
	[SerializeField]
	private GameObject _page2;
	[SerializeField]
	private GameObject _page3;
	[SerializeField]
	private GameObject _page4;
	[SerializeField]
	private GameObject _page5;
	[SerializeField]
	private GameObject _page6;
	[SerializeField]
	private GameObject _page7;
	[SerializeField]
	private GameObject _page8;

	private GameObject _phone;

	[SerializeField]
	private GameObject _commitBtn;

	[SerializeField]
	private GameObject _ctlGroup;
	[SerializeField]
	private GameObject _bLayer;
	[SerializeField]
	private GameObject _skipBtn;

	[SerializeField]
	private int _nowPage = 1;
	[SerializeField]
	private int _selCtl = 0;
	[SerializeField]
	private int _remainSec = 30;

	protected override void Awake() {
		base.Awake ();
	}

	void Start() {
		this._page1.SetActive (true);
		AudioManager.Instance.PlaySE ("common_9");
		// Needs "tutorial_entrance" with a "black_tel" child in the scene, or Start fails.
		this.tutoRoom = GameObject.Find ("tutorial_entrance").gameObject;
		this._phone = this.tutoRoom.transform.FindChild ("black_tel").gameObject;
		this.InitPageAction ();
	}

	private void InitPageAction(){
		// Every page resets the countdown, so page 4 always starts with 30 ticks, which is 30 s at
		// 1.0f.
		this._remainSec = 30;
		if (this._nowPage == 1) {
			// カメラ注視へ操作据え置きに
			PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_CONTROL, true);
			this._mmc.umView.InitJoyStick();
			this._bLayer.SetActive(true);
			this._skipBtn.SetActive(false);
		} else if (this._nowPage == 2){
			// 操作説明
			this._bLayer.SetActive(false);
			this._skipBtn.SetActive(true);
			this._analytics.LogEvent (new EventHitBuilder().SetEventCategory ("EVENT").SetEventAction ("PROGRESS").SetEventLabel ("TUTORIAL_CTL_1").SetEventValue (1));
		} else if (this._nowPage == 3){
			// 説明開始
			PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_CONTROL, false);  // 操作を戻す
			this._mmc.umView.InitJoyStick();
			this._bLayer.SetActive(true);
			this._skipBtn.SetActive(false);
		} else if (this._nowPage == 4){
			// 操作選択　タイマー設定
			base.StartCoroutine ("CoroutineMngCtl", 1.0f);
			this._bLayer.SetActive(false);
			this._skipBtn.SetActive(true);
			this._analytics.LogEvent (new EventHitBuilder().SetEventCategory ("EVENT").SetEventAction ("PROGRESS").SetEventLabel ("TUTORIAL_CTL_2").SetEventValue (1));
		} else if (this._nowPage == 5){
			// 探索について　その１
			this._bLayer.SetActive(true);
			this._skipBtn.SetActive(false);
		} else if (this._nowPage == 6){
			// 探索について　その２
			this._bLayer.SetActive(true);
			this._skipBtn.SetActive(false);
		} else if (this._nowPage == 7){
			// 手帳の説明
			this._phone.GetComponent<BoxCollider>().enabled = true;
			this._phone.AddComponent<BlinkObjectView>();
			this._phone.GetComponent<BlinkObjectView>().ChgLevel(3);
			this._bLayer.SetActive(false);
			this._skipBtn.SetActive(true);
			this._analytics.LogEvent (new EventHitBuilder().SetEventCategory ("EVENT").SetEventAction ("PROGRESS").SetEventLabel ("TUTORIAL_CTL_3").SetEventValue (1));
		} else if (this._nowPage == 8){
			// チュートリアル終了
			this._bLayer.SetActive(true);
			this._skipBtn.SetActive(false);
			this._analytics.LogEvent (new EventHitBuilder().SetEventCategory ("EVENT").SetEventAction ("PROGRESS").SetEventLabel ("TUTORIAL_CTL_END").SetEventValue (1));
		}
	}

	public void ClickChoiceCtl(int n){
		this._selCtl = n;
		this._commitBtn.SetActive (true);
		AudioManager.Instance.PlaySE ("common_27");
		foreach (Transform child in this._ctlGroup.transform) {
			// Child names need an integer from index 6 on, e.g. a 7-character name ending in "2"
			// gives 2. Anything else makes int.Parse throw.
			int ctlNo = int.Parse (child.gameObject.name.Substring (6));
			if(this._selCtl == ctlNo){
				child.GetComponent<Image> ().sprite = Array.Find (this._mmc.umView.mainUISprites, sprite => (sprite.name).Equals ("question_choices_bg_ok"));
			}else{
				child.GetComponent<Image> ().sprite = Array.Find (this._mmc.umView.mainUISprites, sprite => (sprite.name).Equals ("question_choices_bg"));
			}
		}
	}

	public void ClickCommit(){
		AudioManager.Instance.PlaySE ("common_9");
		bool cFlg;
		// Only 1 selects camera gaze; any other value, including the default 0, saves false.
		if(this._selCtl == 1){	// カメラ注視
			cFlg = true;
		} else {				// カメラ正面
			cFlg = false;
		}
		PlayerDataController.GetInstance().SetConfigData(Define.CONFIG_KEY_CONTROL, cFlg);
		// Joystick rebuild runs 1 s later, after the close below has moved on to page 5.
		Invoke ("InvokeInitJoyStick",1.0f);
		this.ClickCloseButton ();
	}

	public void InvokeInitJoyStick(){
		this._mmc.umView.InitJoyStick();
	}

	public void ClickSkip(){
		this._mmc.umView.ClickSkipTutorialConfirm ();
	}

	public void ClickNext(){
		this.ClickCloseButton ();
	}

	public void ExecSkip(){
		this._mmc.FinishTutorialRoom ();
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Pages advance strictly in order. The page 4 branch also stops the countdown so it cannot
	/// fire on a later page.
	/// </summary>
	public override void ClickCloseButton() {
		if (this._nowPage == 1) {
			this._page1.SetActive (false);
			this._page2.SetActive (true);
			this._nowPage++;
		} else if (this._nowPage == 2) {
			this._page2.SetActive (false);
			this._page3.SetActive (true);
			this._nowPage++;
		} else if (this._nowPage == 3) {
			this._page3.SetActive (false);
			this._page4.SetActive (true);
			this._nowPage++;
		} else if (this._nowPage == 4) {
			base.StopCoroutine ("CoroutineMngCtl");
			this._page4.SetActive (false);
			this._page5.SetActive (true);
			this._nowPage++;
		} else if (this._nowPage == 5) {
			this._page5.SetActive (false);
			this._page6.SetActive (true);
			this._nowPage++;
		} else if (this._nowPage == 6) {
			this._page6.SetActive (false);
			this._page7.SetActive (true);
			this._nowPage++;
		} else if (this._nowPage == 7) {
			this._page7.SetActive (false);
			this._page8.SetActive (true);
			this._nowPage++;
		} else {
			this._mmc.FinishTutorialRoom ();
			Destroy (this.gameObject);
			return;
		}
		// Set up the newly shown page; the finishing branch returns before this.
		this.InitPageAction ();
	}

	/// <summary>
	/// Runs until stopped. When _remainSec reaches 0 it auto-advances page 4 as if closed.
	/// </summary>
	private IEnumerator CoroutineMngCtl(float t) {
		while (true) {
			yield return new WaitForSeconds(t);
			this._remainSec--;
			if(0 >= this._remainSec){
				base.StopCoroutine ("CoroutineMngCtl");
				this.ClickCloseButton();
			}
		}
	}
}
