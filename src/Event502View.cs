/*
 * Plays event 502. Before PROGRESS_SECOND_USE_CASSETTE it uses row set 1 or 2, depending on
 * whether ITEM_CASSETTE is equipped, and after it uses set 3. StartEvent runs the row at _nowOrder
 * - 1, which grants FILE_REC_VOICE, advances progress and removes the cassette, reveals a sibling
 * object named by the row, or shows a message. Text_next rows advance through the dialog callback.
 */
using UnityEngine;

public class Event502View : BaseEventView 
{
	Animator	_anim;
	
	
	
	protected override void Start () 
	{
		base.Start();
		_eveId = 502;
		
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


		if( Define.PROGRESS_SECOND_USE_CASSETTE > PlayerDataController.GetInstance().storyProgress )
		{
			// Nothing equipped, or any other item, gives set 1; only the cassette gives set 2.
			if( PlayerDataController.GetInstance().GetEquipHasItem() == null )
			{
				eventType = 1;
			}
			else if( PlayerDataController.GetInstance().GetEquipHasItem().itemId == Define.ITEM_CASSETTE )
			{
				eventType = 2;
			}
			else
			{
				eventType = 1;
			}
		}
		else
		{
			eventType = 3;
		}
		return eventType;
	}
	public override void InitDisp()
	{
		base.InitDisp();
	}
	
	
	public void StartEvent()
	{		
		if( _eveList.Count == _nowOrder - 1 )
		{
			DestroyThisScript();
			return;
		}
		
		ExcelGameData.EventList eveData = _eveList[_nowOrder-1];
		Debug.Log("eveData action:" + eveData.action);
		
		// 効果音とバイブレーション
		PlaySoundAndVib( eveData );
		

		if( eveData.action.Equals( "get_archive" ) )
		{
			GameObject popupObj = _mmc.GetPopupFactory().CreatePopupGetFile();
			popupObj.transform.SetParent( _mmc.canvasMainPopup.transform, false );
			popupObj.transform.localPosition = new Vector3( 0f, 0f, 0f );
			ExcelGameData.FileInfo fileInfo = ExcelDataController.GetInstance().GetFileByFileId( Define.FILE_REC_VOICE );
			popupObj.GetComponent<PopupGetFileView>().InitDisp( fileInfo, null );

			_mmc.UpdateStoryProgress(Define.PROGRESS_SECOND_USE_CASSETTE);

			_mmc.DeleteItem( Define.ITEM_CASSETTE );
		}
		else if( eveData.action.Equals( "disp_object" ) )
		{
			// For disp_object rows, msg holds the name of a sibling under this object's parent
			// rather than dialog text.
			GameObject searchObj = this.transform.parent.gameObject.transform.FindChild( eveData.msg ).gameObject;
			searchObj.SetActive( true );

			// Runs the next row at once, with no user input, so a run of disp_object rows recurses
			// through NextEvent.
			NextEvent();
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
		
		
		// After a recursive NextEvent, this check reads the advanced _nowOrder.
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
