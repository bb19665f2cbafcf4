/*
 * Plays event 501, choosing its row set from whether FILE_PIECE_NOTE is held and which item is
 * equipped. The result is set 3 once that file is held; otherwise it is set 2 if
 * ITEM_EXTENSION_CODE is equipped and set 1 if not. Text_next rows chain through NextEvent, and
 * the first one also lights a Spotlight child. Get_archive grants the file, removes the equipped
 * item and updates progress and result data.
 */
using UnityEngine;

public class Event501View : BaseEventView 
{
	
	
	protected override void Start () 
	{
		base.Start();
		_eveId = 501;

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

		if( PlayerDataController.GetInstance().GetHasFile( Define.FILE_PIECE_NOTE ) == null )
		{
			// _equipItemId comes from the base class, and only ITEM_EXTENSION_CODE selects set 2.
			if( Define.ITEM_EXTENSION_CODE == _equipItemId )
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
		
		// 効果音とバイブレーション
		PlaySoundAndVib( eveData );
		
		
		if( eveData.action.Equals( "text" ) )
		{
			_mmc.umView.DispMsgDialog( eveData.msg, "3D" );
			// A text row ends the event immediately, whatever rows follow.
			DestroyThisScript();
		}
		else if( eveData.action.Equals( "text_next" ) )
		{
			// ユーザーの入力を無効化レイヤー
			_umView.DispBlockLayer();
			
			// The row's own order field, not _nowOrder, decides when the spotlight turns on.
			if( 1 == eveData.order )
			{
				this.gameObject.transform.FindChild( "Spotlight" ).gameObject.SetActive( true );
			}

			_mmc.umView.DispMsgDialog( eveData.msg, "3D", NextEvent );
		}

		else if( eveData.action.Equals( "get_archive" ) )
		{
			GameObject popupObj = _mmc.GetPopupFactory().CreatePopupGetFile();
			popupObj.transform.SetParent( _mmc.canvasMainPopup.transform, false );
			popupObj.transform.localPosition = new Vector3( 0f, 0f, 0f );
			ExcelGameData.FileInfo fileInfo = ExcelDataController.GetInstance().GetFileByFileId( Define.FILE_PIECE_NOTE );
			popupObj.GetComponent<PopupGetFileView>().InitDisp( fileInfo, null );
			// Removes the equipped item by _equipItemId rather than by a fixed item id.
			_mmc.DeleteItem( _equipItemId );
			_mmc.UpdateStoryProgress(Define.PROGRESS_FIRST_USE_EXTENSON_CODE);
			PlayerDataController.GetInstance().SetResultReachData(2);
			DestroyThisScript();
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
		// スクリプトを消す
		Destroy( this.gameObject.GetComponent< Event501View >() );
		
		
		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}
	
	
}
