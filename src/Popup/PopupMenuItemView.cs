/*
 * Builds and drives the item list popup. InitDisp clears the selection and rebuilds the list
 * through DispItemList, which creates one button per held item with its icon, equip flag and a
 * Blood marker. Tapping a button calls ClickItemButton, which fills the detail panel and stores
 * the item in _targetItemId. ClickItemEquip and ClickItemSearch then act on that stored id, so
 * they depend on an earlier ClickItemButton. Start sets the player's pause flag while this popup
 * is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UnityEngine.UI;

/// <summary>
/// アイテムリスト画面のView.
/// </summary>
public class PopupMenuItemView : PopupMenuBaseView {
	[SerializeField]
	private GameObject _detailObj; // 詳細画面
	[SerializeField]
	private GameObject _scrollContents; // アイテムリスト一覧のオブジェクト
	/// <summary>
	/// Set by ClickItemButton. 0 means no selection; InitDisp and ClickItemEquip reset it to 0.
	/// </summary>
	[SerializeField]
	private int _targetItemId; // 選択したアイテムid
	
	#region プロパティ
	/// <summary>
	/// Public so PopupSearchItemView can hide the detail panel after it rebuilds this list.
	/// </summary>
	public GameObject detailObj {
		get { return _detailObj; }
		set { _detailObj = value; }
	}
	#endregion プロパティ

	protected override void Awake() {
		base.Awake();
	}

	protected override void Start() {
		base.Start();
		// ポーズ処理
		PlayerDataController.GetInstance().pauseSts = true;
	}

	/// <summary>
	/// 画面初期化
	/// </summary>
	public void InitDisp() {
		_targetItemId = 0;
		DispItemList();

		// Power at or below 50 (for example exactly 50) brings up the recovery prompt; 50.1 does
		// not.
		if (50f >= PlayerDataController.GetInstance().power) {
			// 回復してくださいメッセージ表示
			DispPleaseRecovery();
		}
	}
	
	/// <summary>
	/// 回復してくださいメッセージ表示
	/// </summary>
	public void DispPleaseRecovery() {
		// PopupPleaseRecoveryView sets recvNotice in its Start, so once that prompt has started,
		// later calls return here.
		if(PlayerDataController.GetInstance().recvNotice) return;
		// 他のポップアップ画面の上にメッセージ画面が表示されるように、
		// canvasSystemPopupに画面を生成する
		_mmc.umView.DispPleaseRecovery();
	}

	/// <summary>
	/// アイテム一覧表示
	/// </summary>
	public void DispItemList() {
		// Unity's Destroy takes effect at the end of the frame, so the old entries disappear
		// before the next frame while the new buttons are added after them.
		foreach(Transform child in _scrollContents.transform) {
			// 現在の一覧をクリアする
			GameObject.Destroy(child.gameObject);
		}

		Dictionary<int, ClassHasItem> zHasItemDic = PlayerDataController.GetInstance().GetHasItemAll();
		foreach (KeyValuePair<int, ClassHasItem> entry in zHasItemDic) {
			Debug.Log("has item id " + entry.Value.itemId);
			GameObject zObj = _mmc.GetPopupFactory().CreateItemEquipBtn(entry.Value.itemId);
			zObj.transform.SetParent(_scrollContents.transform, false);
			zObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

			ExcelGameData.ItemInfo zIInfo = ExcelDataController.GetInstance().GetItemByItemId(entry.Value.itemId);
			// The default icon is the sprite named "item_" plus the id in the item's atlas; id 12
			// looks for "item_12". Array.Find gives null if there is no such sprite.
			Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/" + zIInfo.atlasName);
			zObj.transform.FindChild("ItemIcon").gameObject.GetComponent<Image>().sprite = System.Array.Find<Sprite>(sprites, (sprite) => sprite.name.Equals("item_" + zIInfo.itemId.ToString()));
			zObj.GetComponent<ItemEquipIconView>().itemId = entry.Value.itemId;
			zObj.GetComponent<ItemEquipIconView>().equip = entry.Value.equip;

			// 拡張アイテムが存在する場合は、イベントフラグに
			// 紐づいた画像で差し替える
			ExcelGameData.ItemExtension zIEx = ExcelDataController.GetInstance().GetItemExtensionByItemId(entry.Value.itemId);
			// When an extension row exists, its sprite, matched by resourceName in its own atlas,
			// replaces the default icon set above.
			if (null != zIEx) {
				Sprite[] spExs = Resources.LoadAll<Sprite>("Atlas/" + zIEx.atlasName);
				zObj.transform.FindChild("ItemIcon").gameObject.GetComponent<Image>().sprite = System.Array.Find<Sprite>(spExs, (sprite) => sprite.name.Equals(zIEx.resourceName));
			}

			// The Blood marker mirrors the equip flag; ClickItemEquip keeps this marker in step
			// later.
			if (!entry.Value.equip) {
				zObj.transform.FindChild("Blood").gameObject.SetActive(false);
			}else {
				zObj.transform.FindChild("Blood").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// アイテムボタン押下時処理
	/// </summary>
	/// <param name="tarObj"></param>
	public void ClickItemButton(GameObject tarObj) {
		// Reads the id from the tapped button's ItemEquipIconView and fills the image, name and
		// description. An extension row replaces both the image and the description.
		_detailObj.SetActive(true);
		ExcelGameData.ItemInfo zIInfo = ExcelDataController.GetInstance().GetItemByItemId(tarObj.GetComponent<ItemEquipIconView>().itemId);
		Sprite[] sprites = Resources.LoadAll<Sprite>("Atlas/" + zIInfo.atlasName);
		_detailObj.transform.FindChild("Blood/ItemImage").GetComponent<Image>().sprite = System.Array.Find<Sprite>(sprites, (sprite) => sprite.name.Equals("item_" + zIInfo.itemId.ToString()));
		_detailObj.transform.FindChild("ItemName").GetComponent<Text>().text = zIInfo.name;
		_detailObj.transform.FindChild("ItemDescription").GetComponent<Text>().text = zIInfo.description;

		// 拡張アイテムが存在する場合は、イベントフラグに
		// 紐づいた画像で差し替える
		ExcelGameData.ItemExtension zIEx = ExcelDataController.GetInstance().GetItemExtensionByItemId(zIInfo.itemId);
		if (null != zIEx) {
			Sprite[] sprs = Resources.LoadAll<Sprite>("Atlas/" + zIEx.atlasName);
			_detailObj.transform.FindChild("Blood/ItemImage").GetComponent<Image>().sprite = System.Array.Find<Sprite>(sprs, (sprite) => sprite.name.Equals(zIEx.resourceName));
			_detailObj.transform.FindChild("ItemDescription").GetComponent<Text>().text = zIEx.description;
		}

		// An item that is already equipped cannot be equipped again from the detail panel.
		if (tarObj.GetComponent<ItemEquipIconView>().equip) {
			// 装備済みの場合はボタンのインタラクティブを止める
			_detailObj.transform.FindChild("EquipBtn").GetComponent<Button>().interactable = false;
		} else {
			_detailObj.transform.FindChild("EquipBtn").GetComponent<Button>().interactable = true;
		}

		// Stored last so that ClickItemEquip and ClickItemSearch work on this item.
		_targetItemId = zIInfo.itemId;
	}

	/// <summary>
	/// 「カズノコ」装備ボタン処理
	/// </summary>
	public void ClickItemEquip() {
		// Saves the equip choice in player data, then walks every list entry. Only the entry whose
		// id matches shows Blood and is flagged equipped; all others are cleared, so the list
		// shows a single equipped item.
		PlayerDataController.GetInstance().SetEquipHasItem(_targetItemId);
		_detailObj.SetActive(false);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_13", 0f);

		// オリジナルリスト装備ボタンのインタラクティブを切り替え
		// ブラッド表示切り替え処理
		foreach(Transform child in _scrollContents.transform) {
			if (_targetItemId == child.gameObject.GetComponent<ItemEquipIconView>().itemId) {
				// ブラッド表示
				child.gameObject.transform.FindChild("Blood").gameObject.SetActive(true);
				child.gameObject.GetComponent<ItemEquipIconView>().equip = true;
			} else {
				child.gameObject.transform.FindChild("Blood").gameObject.SetActive(false);
				child.gameObject.GetComponent<ItemEquipIconView>().equip = false;
			}
		}

		// Reset only after the loop, because the loop needs the id to find the matching entry. The
		// main UI then refreshes its item display.
		_targetItemId = 0;
		_uiView.InitDispItem();
	}
	
	/// <summary>
	/// 「カズノコを探す」ボタン押下
	/// </summary>
	public void ClickItemSearch() {
		// Passes the current _targetItemId and this popup's GameObject. The search popup later
		// calls DispItemList on this object and hides its detailObj.
		GameObject zObj = _mmc.GetPopupFactory().CreatePopupSearchItem();
		zObj.transform.SetParent(_mmc.canvasMainPopup.transform, false);
		zObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		zObj.GetComponent<PopupSearchItemView>().InitDisp(_targetItemId, gameObject);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_27", 0f);
	}

	/// <summary>
	/// 設定ボタン押下時イベント
	/// </summary>
	public void ClickConfigButton(int type) {
	}

	/// <summary>
	/// 閉じるボタンクリック
	/// </summary>
	public override void ClickCloseButton() {
		// Runs the base close first, then plays the sound and calls CloseTerrorEffect.
		base.ClickCloseButton();
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_12", 0f);
		CloseTerrorEffect();
	}
}
