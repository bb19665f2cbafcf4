/*
 * Plays the rows of event 203 on a room object one at a time and removes itself when they are
 * done. Start chooses a row set from story progress and runs the first row. StartEvent handles the
 * row at _nowOrder - 1, either opening a 2D scene or toggling the object's open animation.
 * NextEvent advances _nowOrder and runs StartEvent again.
 */
using UnityEngine;

public class Event203View : BaseEventView 
{
	Animator	_anim;

	[SerializeField] GameObject _diary;
	GameObject _deskKey;


	protected override void Start () 
	{
		base.Start();
		_eveId = 203;

		_eveList = ExcelDataController.GetInstance().GetEventListByEventId( _eveId, CheckEventType() );
		StartEvent();
	}


	protected override void Update() 
	{
		base.Update();
	}




	/// <summary>
	/// Row set 2 once storyProgress has reached PROGRESS_SEVENTH_CLEAR_LIVING_PUZZLE, equality
	/// included; otherwise row set 1.
	/// </summary>
	int CheckEventType()
	{
		int eventType = 0;

		// storyProgressID：63
		if( Define.PROGRESS_SEVENTH_CLEAR_LIVING_PUZZLE <= PlayerDataController.GetInstance().storyProgress )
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
		// _nowOrder is one-based: with 3 rows, _nowOrder 4 means all of them have run, so the
		// component is removed before indexing past the end.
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

			int sceneId = 203;

			Debug.Log("sceneId :" +sceneId );

			ExcelGameData.Scene2d scene2dInfo = ExcelDataController.GetInstance().GetScene2dInfo( sceneId, PlayerDataController.GetInstance().daysData );
			if( scene2dInfo == null )
			{
				// Returning here skips the last-row check below, so the component stays attached.
				return;
			}
			GameObject scene2dObj =  _mmc.GetScene2dFactory().CreateScene2d( scene2dInfo.prefabName, PlayerDataController.GetInstance().daysData );
			scene2dObj.transform.SetParent( _mmc.canvasScene2d.transform, false );
			scene2dObj.transform.localPosition = new Vector3( 0f,0f,0f );
			scene2dObj.GetComponent<Scene2DModeView>().InitDisp( scene2dInfo.sceneId );
		}

		else if( eveData.action.Equals( "3d" ) )
		{
			if( null != transform.FindChild( "item_20" ) )
			{
				_deskKey = transform.FindChild( "item_20" ).gameObject;
			}

			if( null != transform.FindChild( "file_6" ) )
			{
				_diary = transform.FindChild( "file_6" ).gameObject;
			}


			_anim = this.gameObject.GetComponent<Animator>();
			// Each run flips opened, and the key and diary colliders follow it: they are enabled
			// when opening and disabled when closing.
			if( _anim.GetBool( "opened" ) == true )
			{
				_anim.SetBool( "opened", false );
				if( null != _deskKey ) _deskKey.GetComponent<BoxCollider>().enabled = false;
				if( null != _diary )
				{
					_diary.GetComponent<BoxCollider>().enabled = false;
				}
			}
			else
			{
				_anim.SetBool( "opened", true );
				if( null != _deskKey )
				{
					_deskKey.GetComponent<BoxCollider>().enabled = true;
				}
				if( null != _diary ) _diary.GetComponent<BoxCollider>().enabled = true;
			}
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
		// The component is found by the type name built from _eveId, so _eveId must match this
		// class name.
		Debug.Log("destroy this event script");
		// スクリプトを消す
		Destroy( this.gameObject.GetComponent( System.Type.GetType( "Event" + _eveId.ToString () + "View" ) ) );


		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}


}
