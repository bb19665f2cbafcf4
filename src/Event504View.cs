/*
 * Plays event 504, using row set 1 until FILE_DIARY_5 is held and row set 4 after that. StartEvent
 * runs the row at _nowOrder - 1, either opening a 2D scene or showing a message, and the component
 * removes itself after the last row.
 */
using UnityEngine;

public class Event504View : BaseEventView 
{
	Animator	_anim;

	
	
	protected override void Start () 
	{
		base.Start();
		_eveId = 504;
		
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

		// Only sets 1 and 4 are selected here.
		if( !PlayerDataController.GetInstance().CheckHasFile( Define.FILE_DIARY_5 ) )
		{
			eventType = 1;
		}
		else
		{
			eventType = 4;
		}
		return eventType;
	}
	public override void InitDisp()
	{
		base.InitDisp();
	}
	
	
	public void StartEvent()
	{		
		// With 4 rows, _nowOrder 5 signals that every row has run, so the component is removed
		// before indexing.
		if( _eveList.Count == _nowOrder - 1 )
		{
			DestroyThisScript();
			return;
		}
		
		ExcelGameData.EventList eveData = _eveList[_nowOrder-1];
		Debug.Log("eveData action:" + eveData.action);

		// 効果音とバイブレーション
		PlaySoundAndVib( eveData );

		// 2D画面へ遷移するイベント
		if( eveData.action.Equals( "go_to_2d" ) )
		{
			// ---------ここからエクセル記述------

			int sceneId = 502;

			// The 2D scene opened is id 502, not this event's 504, and its prefab must carry
			// Scene2DMode502View.
			Debug.Log("sceneId :" +sceneId );

			ExcelGameData.Scene2d scene2dInfo = ExcelDataController.GetInstance().GetScene2dInfo( sceneId, PlayerDataController.GetInstance().daysData );
			if( scene2dInfo == null )
			{
				// Returning skips the last-row check and leaves the component attached.
				return;
			}
			GameObject scene2dObj =  _mmc.GetScene2dFactory().CreateScene2d( scene2dInfo.prefabName, PlayerDataController.GetInstance().daysData );
			scene2dObj.transform.SetParent( _mmc.canvasScene2d.transform, false );
			scene2dObj.transform.localPosition = new Vector3( 0f,0f,0f );
			scene2dObj.GetComponent<Scene2DMode502View>().InitDisp( scene2dInfo.sceneId );
		}


		else if( eveData.action.Equals( "text" ) )
		{
			_mmc.umView.DispMsgDialog( eveData.msg, "3D" );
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
		
		
		// Resets the shared dialog callback and input block once the event ends.
		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}
	
	
}
