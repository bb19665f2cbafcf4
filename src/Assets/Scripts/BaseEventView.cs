/*
 * Base for the event scripts. Start finds the first-person camera, the main controller and the UI
 * view by their scene paths, records the equipped item id, and sets the step counter to 1.
 * PlaySoundAndVib plays a row's sound effect and vibration. Subclasses call base.Start first, so
 * these fields are set before they load their rows.
 */
using UnityEngine;
using ExcelGameData;
using System.Collections.Generic;

public class BaseEventView : MonoBehaviour {
	public Camera cameraObj;
	protected MainManageController	_mmc; 	//メインコントローラーのスクリプト
	protected UIManageView _umView;			//UI管理ビュー

	[SerializeField]protected int			_equipItemId;	//装着中のアイテムID
	[SerializeField]protected int			_eveId;			//イベントID（イベントリストの一行目のイベントID、イベントリストのイベントタイプに関わらず、同じIDが適用される。）
	/// <summary>
	/// Counts from 1, so row _nowOrder - 1 of _eveList is the current step.
	/// </summary>
	[SerializeField]protected int			_nowOrder;		//現在のオーダ
	
	protected List<EventList>				_eveList;		//イベントリスト

	protected virtual void Start () {

		//メインカメラ用意
		cameraObj = GameObject.Find ("Player/FirstPersonCharacter").gameObject.GetComponent<Camera> ();

		_mmc = GameObject.Find( "MainManageController" ).gameObject.GetComponent<MainManageController> ();
		_umView = GameObject.Find( "CanvasUI" ).gameObject.GetComponent<UIManageView> ();

		//装備中アイテムをセットする
		ClassHasItem equipItem = PlayerDataController.GetInstance().GetEquipHasItem();
		if (equipItem != null) {
			_equipItemId = equipItem.itemId;
		} else {
			_equipItemId = 0;
		}

		Debug.Log ("set item id:" + _equipItemId);
		_nowOrder = 1;
	}
	
	protected virtual void Update () {

	}

	protected virtual void PlaySoundAndVib( EventList eData ){
		if (eData == null) {
			return;
		}

		// The literal "none" in seStr means the row has no sound.
		if (!eData.seStr.Equals ("none")) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlaySE (eData.seStr, 0.0f);
		}
		
		if (eData.vib) {
			MobileController.GetInstance ().StartVibration ();
		}
	}

	public virtual void InitDisp(){

	}
}
