/*
 * Base class for the 2D close-up scene views. On Awake it stores the id of the currently equipped
 * item in _equipItem, or 0 when nothing is equipped, which subclasses read in CheckEventType. It
 * provides helpers that play an event row's sound and vibration, and it initialises every
 * TapTarget-tagged child of backGround2D for a scene. On close it plays a sound, sets the
 * animator's isClosed flag and removes any open message dialog; FinishedClosePopupAnimation then
 * destroys the object.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;

//全2D用のView
public class Scene2DModeView : PopupFadeBaseView {
	protected const string EXT_2D = "2D";
	public GameObject backGround2D;

	[SerializeField]
	protected int _equipItem;

	#region 基本処理

	protected override void Awake(){
		base.Awake ();

		ClassHasItem eItem = PlayerDataController.GetInstance().GetEquipHasItem ();

		if (null != eItem) {
			_equipItem = eItem.itemId;
		} else {
			_equipItem = 0;
		}


	}
	
	protected override void Start(){
		base.Start ();
	}

	#endregion

	//効果音１
	protected virtual void PlaySoundAndVibEvent(ExcelGameData.EventList eData){
		if (eData == null) {
			return;
		}
		// The value none in seStr marks a row with no sound; any other value is passed to PlaySE
		// as the effect name.
		if (!eData.seStr.Equals ("none")) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE (eData.seStr, 0.0f);
		}

		if (eData.vib) {
			MobileController.GetInstance ().StartVibration ();
		}
	}
		
	//効果音２ エフェクトスクリプト用
	protected virtual void PlaySoundAndVibTerrorEvent(ExcelGameData.TerrorEventList tData){
		if (tData == null) {
			return;
		}
			
		if (!tData.seStr.Equals("none")) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE (tData.seStr, 0.0f);
		}

		if (tData.vib) {
			MobileController.GetInstance().StartVibration ();
		}
			
	}

	public void OnClick(int objId){

	}

	//TouchTargetのTapEvent2dを初期化する
	public void InitDisp(int sceneId){
		// Only direct children of backGround2D are visited, and each tagged one must carry a
		// Scene2DTouchView.
		foreach (Transform tItem in backGround2D.transform) {
			if (tItem.gameObject.tag.Equals ("TapTarget")) {
				tItem.gameObject.GetComponent<Scene2DTouchView> ().InitDisp (sceneId);
			}
		}
	}

	public override void ClickCloseButton(){
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("common_27", 0.0f);

		Debug.Log ("is closed anim");

		_animScript.SetBool ("isClosed", true);
		GameObject scene2D = GameObject.Find("Scene2D").gameObject;
		if (null != scene2D.transform.FindChild("MessageDialog")) {
			_mmc.umView.dispFinishMethod = null;
			Destroy (scene2D.transform.FindChild("MessageDialog").gameObject);
		}


	}

	public void ClickTest(){
		Debug.Log ("Click touch");
	}

	//AnimationのCallBackでObjectを破棄する処理
	public void FinishedClosePopupAnimation() {
		Destroy (gameObject);
	}
}
