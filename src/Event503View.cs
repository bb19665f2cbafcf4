/*
 * Plays event 503, using row set 2 when ITEM_IRON_NAIL is equipped and row set 1 otherwise. A
 * get_item row shows the ITEM_BATH_KEY popup, advances progress to PROGRESS_FOURTH_GET_BATH_KEY,
 * deletes the nail and destroys this event's room object in the warehouse room. Text rows show
 * messages, and text_next rows chain to NextEvent through the dialog callback.
 */
using UnityEngine;

public class Event503View : BaseEventView 
{
	Animator	_anim;

	
	
	protected override void Start () 
	{
		base.Start();
		_eveId = 503;
		
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId( _eveId, CheckEventType() );
		StartEvent();
	}
	
	
	protected override void Update() 
	{
		base.Update();
	}
	
	
	
	
	int CheckEventType()
	{
		int eventType = 0;

		// The null test runs first, so having nothing equipped gives set 1 without reading itemId.
		if( PlayerDataController.GetInstance().GetEquipHasItem() != null && 
	    	PlayerDataController.GetInstance().GetEquipHasItem().itemId == Define.ITEM_IRON_NAIL ) 
		{
			eventType = 2;
		}
		else
		{
			eventType = 1;
		}
		return eventType;
	}
	public override void InitDisp()
	{
		base.InitDisp();
	}
	
	
	public void StartEvent()
	{		
		// _nowOrder is one-based: a value of 1 runs index 0, and Count + 1 means all rows have
		// run.
		if( _eveList.Count == _nowOrder - 1 )
		{
			DestroyThisScript();
			return;
		}
		
		ExcelGameData.EventList eveData = _eveList[_nowOrder-1];
		Debug.Log("eveData action:" + eveData.action);

		// 効果音とバイブレーション
		PlaySoundAndVib( eveData );

		if( eveData.action.Equals( "get_item" ) )
		{
			GameObject popupObj = _mmc.GetPopupFactory().CreatePopupGetItem();
			popupObj.transform.SetParent( _mmc.canvasMainPopup.transform, false );
			popupObj.transform.localPosition = new Vector3( 0f, 0f, 0f );
			// The bath key item info is read by a fixed id, regardless of the row's msg.
			ExcelGameData.ItemInfo itemInfo = ExcelDataController.GetInstance().GetItemByItemId( Define.ITEM_BATH_KEY );
			popupObj.GetComponent<PopupGetItemView>().InitDisp( itemInfo, null );

			_mmc.UpdateStoryProgress(Define.PROGRESS_FOURTH_GET_BATH_KEY);
			
			// The room object removed next is RoomObject_503, found by name under
			// roomObjList[Define.ROOM_WAREHOUSE], so the lookup depends on _eveId.
			_mmc.DeleteItem( Define.ITEM_IRON_NAIL );
			
			// オブジェクトを消す
			Destroy( _mmc.roomObjList[Define.ROOM_WAREHOUSE].transform.FindChild( "RoomObject_" + _eveId.ToString() ).gameObject );
		}

		else if( eveData.action.Equals( "text" ) )
		{
			_mmc.umView.DispMsgDialog( eveData.msg, "3D" );
		}

		else if( eveData.action.Equals( "text_next" ) )
		{
			// ユーザーの入力を無効化レイヤー
			_umView.DispBlockLayer();
			
			_mmc.umView.DispMsgDialog( eveData.msg, "3D", NextEvent );
		}
		
		
		if( _nowOrder == _eveList.Count )
		{
			DestroyThisScript();
		}
	}
	
	
	public void NextEvent()
	{
		_nowOrder++;
		Debug.Log("Next Event :" + _nowOrder );
		StartEvent();
	}
	
	
	public void DestroyThisScript()
	{
		Debug.Log("destroy this event script");
		// スクリプトを消す
		Destroy( this.gameObject.GetComponent( System.Type.GetType( "Event" + _eveId.ToString () + "View" ) ) );
		
		
		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}
	
	
}
