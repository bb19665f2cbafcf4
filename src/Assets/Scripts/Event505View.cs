/*
 * Runs event 505 as an ordered list of steps. The list is chosen by which room object carries the
 * script and, for one object, by whether the player holds a file. Start loads the list and
 * dispatches the first step. text_next steps show a blocking dialog that calls NextEvent when it
 * finishes. Once the last step is dispatched, the component removes itself and clears the UI block
 * layer.
 */
using UnityEngine;

public class Event505View :BaseEventView {

	private Animator _anim;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		_eveId = 505;
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId(_eveId,CheckEventType());
		StartEvent();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	private int CheckEventType()
	{
		// RoomObject_526 gives 2 when the dolls note is among the player's files and 1 when it is
		// not. RoomObject_527 gives 3, and any other name leaves 0.
		int eType = 0;

		if(this.gameObject.name.Equals("RoomObject_526")){
			if(PlayerDataController.GetInstance().CheckHasFile(Define.FILE_DOLLS_NOTE) == true)
			{
				eType = 2;
			}else{
				eType = 1;
			}
		}else if(this.gameObject.name.Equals("RoomObject_527")){
			eType = 3;
		}
		return eType;
	}


	public override void InitDisp()
	{
		base.InitDisp();
	}

	public void StartEvent()
	{
		// _nowOrder is one-based. For a list of 3 steps, orders 1..3 play indices 0..2, and order
		// 4 means the list is used up.
		if (_eveList.Count == (_nowOrder-1))
		{
			DestroyThisScript();
			return;
		}
		ExcelGameData.EventList eData = _eveList[_nowOrder -1];
		Debug.Log("eveData action:" + eData.action);

		PlaySoundAndVib(eData);

		if (eData.action.Equals("go_to_2d")){
			int sceneId = 503;
			Debug.Log("sceneId :" + sceneId);
			ExcelGameData.Scene2d sInfo = ExcelDataController.GetInstance().GetScene2dInfo(sceneId,PlayerDataController.GetInstance().daysData);

			// Returning here skips the end-of-list check below, so the script stays attached when
			// no 2D scene data exists.
			if(sInfo == null)return;

			GameObject scene2d = _mmc.GetScene2dFactory().CreateScene2d(sInfo.prefabName,PlayerDataController.GetInstance().daysData);
			scene2d.transform.SetParent(_mmc.canvasScene2d.transform, false);
			scene2d.transform.localPosition = new Vector3(0,0,0);
			scene2d.GetComponent<Scene2DMode503View>().InitDisp(sInfo.sceneId);

		}else if (eData.action.Equals("get_archive")){

		}else if (eData.action.Equals("text")){
			_mmc.umView.DispMsgDialog(eData.msg,"3D");
		}else if (eData.action.Equals("text_next")){
			_umView.DispBlockLayer();
			_mmc.umView.DispMsgDialog(eData.msg,"2D",NextEvent);
		}

		// Cleanup happens as soon as the final step has been dispatched, not when its dialog
		// closes.
		if((_eveList.Count == _nowOrder)){
			DestroyThisScript();
		}	
	}
	
	public void NextEvent()
	{
		_nowOrder++;
		Debug.Log("Next Event :" + _nowOrder);
		StartEvent();
	}

	public void DestroyThisScript()
	{
		Debug.Log("destroy this event script");
		// The component type is built from the event id, so for 505 this removes Event505View.
		Destroy(this.gameObject.GetComponent(System.Type.GetType("Event" + _eveId.ToString() + "View")));
		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}
}
