/*
 * Plays the intro shown at the start of each day, in two phases. The title screen shows the day's
 * number sprite and becomes tappable after DAYS_BEGIN_SKIP_POSSIBLE_MSEC; a tap sets the close
 * animation, and FinishedBlackFadeOutAnimation then switches to message mode. Each tap in message
 * mode advances _nowPage and shows the DaysBeginText row for that page, re-enabling taps about 2.5
 * seconds later. When no row matches, story progress is updated, everything is saved and the
 * object is destroyed, possibly opening a tutorial first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UniRx;

public class SceneDaysBeginView : PopupFadeBaseView {
	private const int SCREEN_TYPE_TITLE = 1;
	private const int SCREEN_TYPE_MSG = 2;

	[SerializeField]
	private int _nowOrder;

	[SerializeField]
	private int _nowPage;

	[SerializeField]
	private int _screenType;

	[SerializeField]
	private GameObject _contents;
	[SerializeField]
	private GameObject _msg;

	[SerializeField]
	private GameObject _frame;

	[SerializeField]
	private Animator _textAnim;

	private List<ExcelGameData.DaysBeginText> _beginList = new List<ExcelGameData.DaysBeginText>();

	public int nowOrder{
		set{ _nowOrder = value; }
		get{ return _nowOrder; }
	}

	protected override void Awake(){
		base.Awake ();
	}

	protected  override void Start(){
		base.Start ();

		_nowPage = 1;

		// The day sprite is found by the name day_ plus the day number in the main UI sprite set;
		// e.g. day 3 uses day_3.
		_frame.transform.FindChild("Days").gameObject.GetComponent<Image>().sprite = System.Array.Find
			(_mmc.umView.mainUISprites2, sprite => sprite.name.Equals("day_"+PlayerDataController.GetInstance().daysData.ToString()));

		//リストを作る
		_beginList = ExcelDataController.GetInstance ().GetDaysBeginListByDays (PlayerDataController.GetInstance().daysData);
		_screenType = SCREEN_TYPE_TITLE;

		Observable.Return (transform.position)
			.Delay(TimeSpan.FromMilliseconds(Define.DAYS_BEGIN_SKIP_POSSIBLE_MSEC))
			.Subscribe(_ => {
				_frame.GetComponent<Button>().interactable = true;
			});

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_20");
	}

	/// <summary>
	/// Returns the first row whose page equals _nowPage, or null once the pages run out, which
	/// DispContents treats as the end of the intro.
	/// </summary>
	private ExcelGameData.DaysBeginText SearchBeginTextData(){
		foreach (ExcelGameData.DaysBeginText tData in _beginList) {
			if (tData.page == _nowPage) {
				return tData;
			}
		}

		return null;
	}

	private void DispContents(){
		_contents.SetActive (true);

		// The frame is disabled on every page change and re-enabled by the delayed subscription
		// below, so a tap cannot skip a page before that delay passes.
		_frame.GetComponent<Button> ().interactable = false;


		if (string.IsNullOrEmpty(_msg.GetComponent<Text>().text)) {
			_msg.GetComponent<Text> ().text = string.Empty;
		}


		ExcelGameData.DaysBeginText tData = SearchBeginTextData ();

		//ゲーム開始演出終わり
		if (null == tData) {
			//ストーリー経過を更新
			_mmc.UpdateStoryProgress ((PlayerDataController.GetInstance ().daysData - 1) * 10 + 2);
			SaveLoadController.GetInstance ().SaveAll ();

			DestroyThis ();
			return;
		}

		_msg.GetComponent<Text> ().text = tData.contents;

		Observable.Return (transform.position)
			.Delay(TimeSpan.FromMilliseconds(2498.5))
			.Subscribe(_ => {
				_frame.GetComponent<Button>().interactable = true;
			});
	}

	private void NextDisp(){
		_nowPage++;
		DispContents ();
	}

	//AnimationのCallBackでObjectを破棄する処理
	public void DestroyThis() {
		// Day 1 starts the room tutorial and day 2 shows the search tutorial popup, each only
		// while its tutorial flag is unset.
		if (PlayerDataController.GetInstance ().daysData == 1
			&& !PlayerDataController.GetInstance().GetTutorialData(Define.TYPE_TUTORIAL_CTL)) {

			_mmc.StartTutorialRoom ();
		} else if (PlayerDataController.GetInstance ().daysData == 2
			&& !PlayerDataController.GetInstance().GetTutorialData(Define.TYPE_TUTORIAL_SEARCH)) {

			_mmc.umView.DispTutorialPopup(Define.TYPE_TUTORIAL_SEARCH);
		}

		Destroy (this.gameObject);
	}

	public void ClickScreen(){
		// On the title screen a tap starts the close animation and disables the frame so it cannot
		// fire twice; in message mode it shows the next page.
		if (_screenType == SCREEN_TYPE_TITLE) {
			_animScript.SetBool ("isClosed", true);
			_frame.GetComponent<Button> ().interactable = false;
		} else {
			NextDisp ();
		}
	}

	public void FinishedBlackFadeOutAnimation() {
		_screenType = SCREEN_TYPE_MSG;
		_frame.GetComponent<Button> ().interactable = true;
		// The frame stays interactable but invisible, serving as the tap target for the message
		// pages.
		_frame.GetComponent<CanvasGroup>().alpha = 0f;
		// Page 1 is shown first, since Start set _nowPage to 1 and only NextDisp increments it.
		DispContents ();

		_mmc.InitDreamBgm ();
	}
}
