/*
 * A door or drawer that the player opens and closes by touch, gated by a lock value that is
 * KEY_UNLOCKED or an item id the equipped key must match. Start reads saved unlock data, wires
 * TouchThisObject as the touch callback and starts a once-per-second cooldown coroutine that
 * counts _coolSec down to 0. A touch on an unlocked door toggles the "opened" animator bool with a
 * sound, but only in the dream scene and only at zero cooldown; a matching equipped key unlocks
 * and saves it. Door 51 on day 6 shakes instead until the sixth touch starts event 505.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DoorObjectView : BaseObjectView
{
		public const int KEY_UNLOCKED = 0;
		public const int KEY_ABSOLUTE_LOCKED = 99;
		public const int DOOR_KIND_DRAWER = 1;
		public const int DOOR_KIND_DOOR = 2;
		[SerializeField]
		private int _lockSts;
		[SerializeField]
		private bool _openSts;
		[SerializeField]
		private int _doorKind;
		[SerializeField]
		private int _doorId;
		private Animator _anim;
		[SerializeField]
		private int _tapCount;
		[SerializeField]
		private int _coolSec;

		public DoorObjectView ()
		{
		}

		public int lockSts {
			get {
				return _lockSts;
			}
			set {
				_lockSts = value;
			}
		}

		public bool openSts {
			get {
				return _openSts;
			}
			set {
				_openSts = value;
			}
		}

		public int doorKind {
			get {
				return _doorKind;
			}
			set {
				_doorKind = value;
			}
		}

		public int doorId {
			get {
				return _doorId;
			}
			set {
				_doorId = value;
			}
		}

		protected override void Start ()
		{
				base.Start ();
			_openSts = false;
				_anim = GetComponent<Animator> ();
				touchMethod = new TouchCallback (TouchThisObject);
				// Saved unlock state overrides the inspector lock value, so a door unlocked
				// earlier starts out unlocked.
				if (PlayerDataController.GetInstance ().GetUnlockDoorData (_doorId)) {
						_lockSts = KEY_UNLOCKED;
				}
				StartCoroutine ("CoroutineManageCoolTime", 1f);
		}

		protected override void Update ()
		{
				base.Update ();
		}

		private void PlayDoorSound(bool open){
				int doorSound=0;
				// Maps door id to a sound category; ids not listed fall back to the normal door
				// sound.
				switch(_doorId){

						case 31:
						case 32:
						case 11:
						case 21:
						doorSound=Define.DOOR_TYPE_SHOUJI;
						break;
				case 51:
						doorSound=Define.DOOR_TYPE_NORMAL;
						break;
						case 33:
						case 12:
						case 41:
						case 81:
						doorSound=Define.DOOR_TYPE_DRAWER;
						break;
						default:
						doorSound=Define.DOOR_TYPE_NORMAL;
						break;
				}
				// ActionDoor passes the state before toggling, so this branch runs when an open
				// door is about to close.
				if(open){
						if(doorSound==Define.DOOR_TYPE_SHOUJI){

						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("day1_2");
				}else if(doorSound==Define.DOOR_TYPE_NORMAL){
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_3");
				}else{
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_4");
				}
				}else{
						if(doorSound==Define.DOOR_TYPE_SHOUJI){

							SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_2");
					}else if(doorSound==Define.DOOR_TYPE_NORMAL){
							SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_3");
					}else{
							SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_4");
					}
				}

		}


		private void ActionDoor(){
				Debug.Log ("touch door");
				if(Define.TYPE_SCENE_DREAM!=PlayerDataController.GetInstance().sceneSt){
						return;
				}
				if(null!=_anim){
						_anim.speed=1f;
				}
				// Two seconds of cooldown; TouchThisObject skips ActionDoor until the coroutine
				// brings this back to 0.
				_coolSec = 2;
				PlayDoorSound(_openSts);
				if (_openSts) {//close
						_anim.SetBool ("opened", false);
						_openSts = false;
				} else {//open
						_anim.SetBool ("opened", true);
						_openSts = true;
				}
		}

		private void ShakeDoor(){
				Debug.Log ("shake door");
				// First touch (count 0 to 1) starts the shake; touches two to five raise the count
				// to 5; the sixth stops the shake and starts event 505, and later touches repeat
				// that branch since the count stays at 5.
				if(0==_tapCount){
						_anim.SetBool("shake",true);
						_tapCount++;
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_18");
				}else if(5<=_tapCount){
						_anim.SetBool("shake",false);
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_14");
						_mmc.emc.StartTerrorEvent(505);
						_coolSec = 2;
				}else{
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_18");
						_tapCount++;
				}
		}

		public void TouchThisObject ()
		{
				Debug.Log (name);
				if(KEY_UNLOCKED==_lockSts){
						// Door 51 on day 6 shakes while GetTerrorEffectData(505) is false;
						// otherwise it acts like any unlocked door.
						if(51==_doorId && 6==PlayerDataController.GetInstance().daysData && false==PlayerDataController.GetInstance().GetTerrorEffectData(505)){
								ShakeDoor();
						}else if(0==_coolSec){
								ActionDoor();
						}
				}else if(_equipItem==_lockSts){
						_lockSts=KEY_UNLOCKED;
						PlayerDataController.GetInstance().SetUnlockDoorData(_doorId);
						_mmc.umView.DispMsgDialog ("鍵があいた", "3D");
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_5");
						// The desk key stays in the inventory after use; any other matching key
						// item is deleted.
						if(Define.ITEM_DESK_KEY!=_equipItem){
								_mmc.DeleteItem(_equipItem);
						}
				}else{
						_mmc.umView.DispMsgDialog ("鍵がかかっていて開かないみたい", "3D");
						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_18");
				}
		}

		protected override void OnTriggerEnter(Collider col) {
				base.OnTriggerEnter (col);
		}

		protected override void OnTriggerExit(Collider col) {
				base.OnTriggerExit (col);
		}

		private IEnumerator CoroutineManageCoolTime (float t) {
				while (true) {
						yield return new WaitForSeconds(t);
						// Counts down only while positive, so the value settles at 0.
						if(0<_coolSec){
								_coolSec--;
								if(0>_coolSec){
										_coolSec=0;
								}
						}
				}
		}
}
