/*
 * Plays event 302, choosing among three row sets from story progress and the files the player
 * holds. StartEvent runs the row at _nowOrder - 1, which opens 2D scene 302, grants FILE_REC_VOICE
 * with a progress update and cassette removal, or shows a message. Text_next rows chain to
 * NextEvent through the dialog callback, and the component removes itself once the last row runs.
 */
using UnityEngine;

public class Event302View : BaseEventView 
{
	Animator	_anim;
	
	
	
	protected override void Start () 
	{
		base.Start();
		_eveId = 302;
		
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId( _eveId, CheckEventType() );
		StartEvent();
	}
	
	
	protected override void Update() 
	{
		base.Update();
	}
	
	
	
	
	/// <summary>
	/// Before PROGRESS_THIRD_OPEN_SAFE_BOX the result is set 1. From that point it is set 2 if
	/// FILE_DEAD_BODY is held, otherwise set 3. Progress is tested first, so holding the file
	/// earlier still gives set 1.
	/// </summary>
	int CheckEventType()
	{
		int eventType = 0;

		if( Define.PROGRESS_THIRD_OPEN_SAFE_BOX > PlayerDataController.GetInstance().storyProgress )
		{
			eventType = 1;
		}
		else if( PlayerDataController.GetInstance().GetHasFile( Define.FILE_DEAD_BODY ) != null )
		{
			eventType = 2;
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
		// Because _nowOrder is one-based, Count == _nowOrder - 1 means every row has run.
		if( _eveList.Count == _nowOrder - 1 )
		{
			DestroyThisScript();
			return;
		}
		
		ExcelGameData.EventList eveData = _eveList[_nowOrder-1];
		
		// 効果音とバイブレーション
		PlaySoundAndVib( eveData );
		
		Debug.Log("eveData action:" + eveData.action);
		
		// 2D画面へ遷移するイベント
		if( eveData.action.Equals( "go_to_2d" ) )
		{
			int sceneId = 302;
			
			Debug.Log("sceneId :" +sceneId );
			
			ExcelGameData.Scene2d scene2dInfo = ExcelDataController.GetInstance().GetScene2dInfo( sceneId, PlayerDataController.GetInstance().daysData );
			if( scene2dInfo == null )
			{
				// This leaves the component in place, since the last-row check below is skipped.
				return;
			}
			GameObject scene2dObj =  _mmc.GetScene2dFactory().CreateScene2d( scene2dInfo.prefabName, PlayerDataController.GetInstance().daysData );
			scene2dObj.transform.SetParent( _mmc.canvasScene2d.transform, false );
			scene2dObj.transform.localPosition = new Vector3( 0f,0f,0f );
			scene2dObj.GetComponent<Scene2DMode302View>().InitDisp( scene2dInfo.sceneId );
		}
		
		else if( eveData.action.Equals( "get_archive" ) )
		{
			GameObject popupObj = _mmc.GetPopupFactory().CreatePopupGetFile();
			popupObj.transform.SetParent( _mmc.canvasMainPopup.transform, false );
			popupObj.transform.localPosition = new Vector3( 0f, 0f, 0f );
			ExcelGameData.FileInfo fileInfo = ExcelDataController.GetInstance().GetFileByFileId( Define.FILE_REC_VOICE );
			popupObj.GetComponent<PopupGetFileView>().InitDisp( fileInfo, null );

			_mmc.UpdateStoryProgress(Define.PROGRESS_SECOND_USE_CASSETTE);

			_mmc.DeleteItem( Define.ITEM_CASSETTE );
		}
		
		
		else if( eveData.action.Equals( "text" ) )
		{
			_mmc.umView.DispMsgDialog( eveData.msg, "3D" );
		}
		
		else if( eveData.action.Equals( "text_next" ) )
		{
			// ユーザーの入力を無効化レイヤー
			_umView.DispBlockLayer();
			
			
			// Closing this dialog calls NextEvent, which runs the next row.
			_mmc.umView.DispMsgDialog( eveData.msg, "2D", NextEvent );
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
		
	
		// Clears the dialog callback and the input block set by text_next rows.
		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}
	
	
}
