/*
 * Item counterpart of the file popup. InitDisp stores the item record, finds the sprite named
 * "item_" plus the id in the item's atlas, sets the description and registers the item with the
 * main controller. Start plays a sound, removes a lingering PopupMenuItem popup and shows the
 * close button after one second. After the close animation the callback runs; a matching "item"
 * wake-up event then ends the handling, otherwise the item tutorial is offered once and the mirror
 * item starts a delayed event on RoomObject_302.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;
using System.Net.NetworkInformation;

/// <summary>
/// ポップアップゲットアイテム
/// </summary>
public class PopupGetItemView : PopupMenuBaseView {

	private ExcelGameData.ItemInfo		_iInfo;				// アイテム情報
	[SerializeField] private GameObject	_itemImage;				// アイテム画像
	[SerializeField] private GameObject _itemDescription;		// アイテム名

	/// <summary>
	/// Awake this instance.
	/// </summary>
	protected override void Awake () {
		base.Awake();

		_itemDescription = transform.FindChild("Frame/ItemDescription").gameObject;
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	protected override void Start () {
		base.Start();

		Observable.Return(transform.position)
						.Delay(TimeSpan.FromMilliseconds(1000))
						.Subscribe(_ => {
							_closeButton.SetActive(true);
						});

		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_7");

		if( null != _mmc.canvasMainPopup.transform.FindChild("PopupMenuItem") ) {
			Destroy(_mmc.canvasMainPopup.transform.FindChild("PopupMenuItem").gameObject);
		}
	}

	/// <summary>
	/// Starts the wake up event.
	/// </summary>
	bool StartWakeUpEvent() {
		var wInfo = ExcelDataController.GetInstance().GetWakeUpEventByDays(PlayerDataController.GetInstance().daysData);

		if( !wInfo.eventType.Equals("item") ) return false;

		if( wInfo.effectId != _iInfo.itemId ) return false;

		_mmc.emc.StartWakeUpMsgStart();

		return true;
	}

	/// <summary>
	/// Inits the disp.
	/// </summary>
	/// <param name="iInfo">Item info.</param>
	public void InitDisp ( ExcelGameData.ItemInfo iInfo, PopupMenuBaseView.EventFinishedCallBack cb=null ) {
		_iInfo = iInfo;

		// コールバックメソッド設定
		if ( null != cb ) eventFinishedMethod = cb;

		Sprite[] atras = Resources.LoadAll<Sprite>("Atlas/"+iInfo.atlasName);
		// For itemId 12 this looks for a sprite named item_12; Array.Find returns null when no
		// sprite matches, which leaves the Image without a sprite.
		_itemImage.GetComponent<Image>().sprite =  Array.Find(atras, sprite => sprite.name.Equals("item_" + iInfo.itemId.ToString()));
		_itemDescription.GetComponent<Text>().text = "アイテム\n" + iInfo.name + "\nを入手した";
		_mmc.GetItem(iInfo.itemId);
	}

	/// <summary>
	/// Fs the close popup animation.
	/// </summary>
	public override void FinishedClosePopupAnimation ()
	{
		base.FinishedClosePopupAnimation ();

		// コールバックメソッドを実行
		if( null != eventFinishedMethod ) eventFinishedMethod();

		// Returns early when a wake-up event starts, so neither the tutorial nor the mirror event
		// runs in that case.
		if( StartWakeUpEvent() ) return;

		// チュートリアルチャック
		if( PlayerDataController.GetInstance().GetTutorialData( Define.TYPE_TUTORIAL_ITEM ) == false ) {
			_mmc.umView.DispTutorialPopup( Define.TYPE_TUTORIAL_ITEM );
		}

		if (_iInfo.itemId == Define.ITEM_MIRROR) {
			_mmc.emc.StartTerrorEventDelay( 303, 1000.0f,GameObject.Find("RoomObject_302").gameObject );
		}

	}



}
