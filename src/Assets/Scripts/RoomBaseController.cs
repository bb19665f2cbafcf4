/*
 * Fills a room with the items, files and objects that the day's event data lists for it, and
 * removes doors or switches on sensors among its children. InitRoomObject reads the DaysEvent rows
 * for the current day and looks each one up by type. It skips entries that belong to other rooms
 * or that the player already holds, creates the rest through the main controller's factories, and
 * places them under this object. A few item and file ids are moved into named drawer children with
 * fixed local transforms, so they move with those drawers.
 */
using UnityEngine;
using System.Collections.Generic;
using ExcelGameData;

public class RoomBaseController : MonoBehaviour {

	/// <summary>
	/// 部屋ID
	/// </summary>
	[SerializeField]protected int			roomId;
	protected MainManageController _mmc;

	// Use this for initialization
	protected virtual void Awake () {
		_mmc = GameObject.Find( "MainManageController" ).gameObject.GetComponent<MainManageController> ();
	}

	protected virtual void Start () {

	}

	protected virtual void Update () {

	}

	/// <summary>
	/// Sets roomId to rId, so only data rows whose roomId equals rId are placed.
	/// </summary>
	public virtual void InitRoomObject( int rId ){
		this.roomId = rId;

		int progress = 0; //ゲームプレイの進行度、ストーリ状態
		// The progress passed to the lookup is fixed at 0 here.
		List<DaysEvent> daysEle = ExcelDataController.GetInstance().GetDaysEveList(PlayerDataController.GetInstance().daysData, progress);

		foreach (DaysEvent effectData in daysEle) {
			// Inside the switch, continue moves on to the next row, while break only ends the
			// current case.
			switch (effectData.eventType) {
			case "item":
				ItemInfo iInfo = ExcelDataController.GetInstance ().GetItemByItemId (effectData.effectId);

				//アイテムがなければ次のアイテムへ
				if (iInfo == null) {
					continue;
				}

				//部屋達が違うアイテムは処理をしない
				if (iInfo.roomId != roomId) {
					continue;
				}

				//チェック済みなら処理しない
				if (PlayerDataController.GetInstance ().CheckHasItem (iInfo.itemId)) {
					continue;
				}

				//スペシャル処理を用いて多タイプの用意
				if (iInfo.itemId == Define.ITEM_BAG) {
					if (PlayerDataController.GetInstance ().CheckHasItem (Define.ITEM_CUTTER)) {
						continue;
					}
				}

				//スペシャル処理を用いて多タイプの用意
				if (iInfo.itemId == Define.ITEM_MIRROR) {
					if (PlayerDataController.GetInstance ().CheckHasItem (Define.ITEM_MIRROR_NUMBER)) {
						continue;
					}
				}
				//ドアの解除したら置かない
				if (iInfo.itemId == Define.ITEM_CHILD_KEY) {
					if (PlayerDataController.GetInstance ().GetUnlockDoorData (11)) {
						continue;
					}
				}

				if (iInfo.itemId == Define.ITEM_WOODEN_DOLL) {
					if (PlayerDataController.GetInstance ().CheckHasFile (Define.FILE_SOUL_BOOK)) {
						continue;
					}
				}

				GameObject item = _mmc.GetItemFactory().CreateItemObject( iInfo.itemId );
				if( null == item ){
					continue;
				}

				// Parented with worldPositionStays false, so the data position is read in the
				// room's local space.
				item.transform.SetParent( this.gameObject.transform, false);
				item.transform.localPosition = iInfo.pos;
				item.GetComponent<ItemObjectView> ().itemInfo = iInfo;

				// These four items move under named drawer children with hard-coded transforms
				// that replace the data position, so they follow the drawer as it moves.
				if (iInfo.itemId == Define.ITEM_BEARS_DOLL) {
					item.transform.SetParent( this.gameObject.transform.FindChild("chest_drawer").gameObject.transform, false);
					item.transform.localPosition = new Vector3 (-0.33f, 0f, 0f);
				}else if (iInfo.itemId == Define.ITEM_LIGHTER) {
					item.transform.SetParent( this.gameObject.transform.FindChild("cupboard_drawer").gameObject.transform, false);
					item.transform.localPosition = new Vector3 (0.024f, 0f, -0.47f);
					item.transform.localRotation = Quaternion.Euler( new Vector3(90f,0f,0f) );
				}else if (iInfo.itemId == Define.ITEM_WOODEN_DOLL) {
					item.transform.SetParent( this.gameObject.transform.FindChild("drawer3_1").gameObject.transform, false);
					item.transform.localPosition = new Vector3 (0.34f, -0.05f, -0.04f);
					item.transform.localRotation = Quaternion.Euler( new Vector3(90f,180f,0f) );
					item.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				}else if (iInfo.itemId == Define.ITEM_DESK_KEY) {
					item.transform.SetParent( this.gameObject.transform.FindChild("drawer_1").gameObject.transform, false);
					item.transform.localPosition = new Vector3 (-0.167f, 0f, -0.037f);
					item.transform.localRotation = Quaternion.Euler( new Vector3(0f,0f,0f) );
					item.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				}
				break;
				
			case "file":
				ExcelGameData.FileInfo fInfo = ExcelDataController.GetInstance().GetFileByFileId(effectData.effectId);

				//アイテムがなければ次のアイテムへ
				if (fInfo == null) {
					continue;
				}

				//部屋達が違うアイテムは処理をしない
				if (fInfo.roomId != roomId) {
					continue;
				}

				//チェック済みなら処理しない
				if (PlayerDataController.GetInstance ().CheckHasFile (fInfo.fileId)) {
					continue;
				}

				GameObject file = _mmc.GetFileFactory().CreateFileObject( fInfo.fileId );
				if( null == file ){
					continue;
				}
				// Files follow the same steps as items: parent under the room, set the data
				// position, then hand the info to FileObjectView.
				file.transform.SetParent( this.gameObject.transform, false);
				file.transform.localPosition = fInfo.pos;
				file.GetComponent<FileObjectView> ().fileInfo = fInfo;

				//ファイルID別の特殊な置き方
				if (fInfo.fileId == Define.FILE_DIARY_1) {
					file.transform.SetParent( this.gameObject.transform.FindChild("writing desk_drawer").gameObject.transform, false);
					file.transform.localPosition = new Vector3 (-0.33f, -0.032f, 0.153f);
				}
				
				if (fInfo.fileId == Define.FILE_BLOOD_KNIFE) {
					file.transform.SetParent( this.gameObject.transform.FindChild("konro_drawer").gameObject.transform, false);
					file.transform.localPosition = new Vector3 (0f, 0.022f, -0.027f);
					file.transform.localRotation = Quaternion.Euler( new Vector3(90f,90f,-90f) );
					file.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
				}

				if (fInfo.fileId == Define.FILE_COUPLE_PHOTO) {
					file.transform.SetParent( this.gameObject.transform.FindChild("console_table1_drawer").gameObject.transform, false);
					file.transform.localPosition = new Vector3 (0f, -0.09f, -0.095f);
					file.transform.localRotation = Quaternion.Euler( new Vector3(0f,90f,0f) );
				}

				// Diary 6 stays only when FILE_DOLLS_NOTE is held and CalChoiceScore is at least
				// 60; a score of 59 or a missing note destroys it right after creation.
				if (fInfo.fileId == Define.FILE_DIARY_6) {
					//条件分岐
					if(PlayerDataController.GetInstance ().CheckHasFile (Define.FILE_DOLLS_NOTE) && PlayerDataController.GetInstance().CalChoiceScore() >= 60){
						file.transform.SetParent( this.gameObject.transform.FindChild("drawer_1").gameObject.transform, false);
						file.transform.localScale = new Vector3 (0.6f, 0.6f, 0.6f);
						file.transform.localPosition = new Vector3 (0.3f, -0.09f, -0.1f);
						file.transform.localRotation = Quaternion.Euler( new Vector3(0f,0f,0f) );
					}else{
						Destroy (file);
					}
				}

				break;

			
			case "object":
				ExcelGameData.RoomObjectInfo oInfo = ExcelDataController.GetInstance().GetRoomObjectById(effectData.effectId,PlayerDataController.GetInstance().daysData);

				//アイテムがなければ次のアイテムへ
				if (oInfo == null) {
					continue;
				}

				//部屋達が違うアイテムは処理をしない
				if (oInfo.roomId != roomId) {
					continue;
				}

				//処理が例外の場合
				if (oInfo.objectId == 503) {
					//テレビリモコン（ゲット済み or 処理済み）なら処理しない
					if (PlayerDataController.GetInstance ().CheckHasItem (Define.ITEM_BATH_KEY)) {
						continue;
					}

					// Object 503 is also left out once door 61 is unlocked, as well as when
					// ITEM_BATH_KEY is held.
					if (PlayerDataController.GetInstance ().GetUnlockDoorData (61)) {
						continue;
					}
				}

				GameObject obj = _mmc.GetRoomObjFactory().CreateRoomObject( oInfo.objectId );
				if( null == obj ){
					continue;
				}

				obj.transform.SetParent( this.gameObject.transform, false);
				obj.transform.localPosition = oInfo.pos;
				// The rotation comes from the data's Euler angles in degrees and is applied
				// locally.
				obj.transform.localRotation = Quaternion.Euler (oInfo.rot);

				break;
			case "deleteDoor":
				// Looping over the transform visits direct children only, including inactive ones.
				// Destroy is deferred to the end of the frame, so the loop still sees the doors it
				// removes.
				foreach( Transform child in this.gameObject.transform ){
					//センサータグでなければ次に進む
					if(!child.gameObject.tag.Equals( "Door" )){
						continue;
					}
					//センサーＩＤのデータ用意
					int doorId = effectData.effectId;
					//ドアIDが戻り地に該当してたら処理実行
					if ( null != child.gameObject.GetComponent<DoorObjectView>() && child.gameObject.GetComponent<DoorObjectView>().doorId == doorId ){
						Destroy( child.gameObject );
					}
				}
				break;
			case "sensor":
				// Because inactive children are looped over too, a hidden sensor whose terrorId
				// matches the row's effectId can be found and switched on here.
				foreach( Transform child in this.gameObject.transform ){
					//センサータグでなければ次に進む
					if(!child.gameObject.tag.Equals( "Sensor" )){
						continue;
					}
					//センサーＩＤのデータ用意
					int sensorId = effectData.effectId;
					//センサーＩＤが戻り地に該当してたら処理実行
					if ( child.gameObject.GetComponent<SensorObjectView>().terrorId == sensorId ){
						child.gameObject.SetActive(true);
					}
				}
				break;
				
			// Event types not listed above are ignored.
			default:
				break;
			}
		}
	}
}
