/*
 * Runs a 2D close-up with a lid that flips between open and closed objects, a lever that only
 * plays a sound, and a hidden weapon object. Every tap on the lid raises _tapLidCount. Once the
 * count passes five, opening the lid reveals the weapon. While the terror flag for _terrorId is
 * unset, that opening also fires the terror event with vibration and an achievement. Taps on other
 * objects only show messages looked up for scene 707 and the current day.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene2DMode707View : Scene2DModeView {

	[SerializeField]
	private GameObject _openLid;
	[SerializeField]
	private GameObject _closeLid;

	[SerializeField]
	private GameObject _weapon;


	[SerializeField]
	private int _nowOrder;
	List<ExcelGameData.EventList> _eList = new List<ExcelGameData.EventList>();

	[SerializeField]
	private int _terrorId;

	[SerializeField]
	private int _sId;

	[SerializeField]
	private bool _isOpen;

	[SerializeField]
	private int _tapLidCount;


	protected override void Awake(){
		base.Awake ();

		_nowOrder = 1;
		_sId = 707;
		_terrorId = 701;
	}
	protected override void Start(){
		base.Start ();

		_closeLid.SetActive (true);
		_openLid.SetActive (false);

		_weapon.SetActive (false);
	}



	/// <summary>
	/// Returns 2 only when the camera is equipped and GetHasItem finds no toilet photo; otherwise
	/// it returns 1.
	/// </summary>
	private int CheckEventType(){
		int eType = 0;

		if (_equipItem == Define.ITEM_CAMERA) {
			if (null != PlayerDataController.GetInstance().GetHasItem(Define.ITEM_TOILET_PHOTO)) {
				eType = 1;
			} else {
				eType = 2;
			}
		} else {
			eType = 1;
		}
		
		return eType;
	}



	public void InitDisp(int sceneId){
	}

	public void TouchLid(){
		// The count rises on closing taps too. Starting closed, taps 1, 3 and 5 open the lid with
		// counts 1, 3 and 5, tap 6 closes it, and tap 7 is the first opening with a count above 5,
		// so the weapon first appears then.
		_tapLidCount++;
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_10", 0.0f);

		if (_isOpen) {
			_closeLid.SetActive (true);
			_openLid.SetActive (false);
			_isOpen = false;
		} else {
			_closeLid.SetActive (false);
			_openLid.SetActive (true);

			if (_tapLidCount > 5) {
				_weapon.SetActive (true);
				// The terror flag guards the vibration, the terror event and achievement 12
				// together, so all three run only while GetTerrorEffectData reports false for
				// _terrorId.
				if (!PlayerDataController.GetInstance().GetTerrorEffectData(_terrorId)) {
					MobileController.GetInstance().StartVibration();
					_mmc.emc.StartTerrorEvent (_terrorId, null);
					AchieveManageController.GetInstance().SubmitAchievement(12);
				}
			} else {
				_weapon.SetActive (false);
			}

			_isOpen = true;
		}
	}

	public void TouchLever(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("day7_2", 0.0f);
	}

	//Touch Objectを触れた瞬間の処理
	public void TouchObject(int objId){
		int tapDays = PlayerDataController.GetInstance().daysData;

		ExcelGameData.TapEvent2d tapInfo =	ExcelDataController.GetInstance ().GetTapEvent2D (_sId, objId, tapDays);

		if (null == tapInfo) {
			return;
		}

		Debug.Log ("tap info  :" + objId + " event_type " + tapInfo.eventType);
		// Only message rows are handled in this scene; gimmick and other tap types fall through to
		// default and do nothing.
		switch (tapInfo.eventType) {
		//メッセージ
		case Define.TYPE_TAP_EVENT_2D_MSG:
			_mmc.umView.DispMsgDialog(tapInfo.msg, "2D");
			break;
		default:
			break;
		}
	}

	//次のイベントに移るフロー処理など
	public void FinishThisEvent(){
		// Clears the block layer and the dialog callback, then sets the animator's isClosed flag,
		// the same close trigger the base ClickCloseButton uses.
		_mmc.umView.DestroyBlockLayer ();
		_mmc.umView.dispFinishMethod = null;

		_animScript.SetBool ("isClosed", true);
	}
}
