/*
 * Runs event 804 with one fixed event type, dispatching each step in order. Only create_room steps
 * have an effect here: they build a room from the step's msg under room2d. NextEvent is not wired
 * to any dialog in this class, so the sequence advances only when NextEvent is called directly.
 * After the final step the component removes itself and clears the block layer.
 */
using UnityEngine;

public class Event804View :BaseEventView {

	private Animator _anim;
	[SerializeField]
	private int _doorId;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		_eveId = 804;
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId(_eveId,CheckEventType());
		StartEvent();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	private int CheckEventType()
	{
		// Always 1, so the event list never varies with player state.
		return 1;
	}


	public override void InitDisp()
	{
		base.InitDisp();
	}

	public void StartEvent()
	{
		// One-based order: once it is one past the list length, every step has run.
		if (_eveList.Count == (_nowOrder-1))
		{
			DestroyThisScript();
			return;
		}
		ExcelGameData.EventList eData = _eveList[_nowOrder -1];
		Debug.Log("eveData action:" + eData.action);

		PlaySoundAndVib(eData);

		if (eData.action.Equals("create_room")){
			GameObject roomObj =  _mmc.GetRoomsFactory().CreateRoomObject(eData.msg);
			roomObj.transform.SetParent(_mmc.room2d.transform, false);
			roomObj.transform.localPosition = new Vector3(0,0,0);
		}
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
		Destroy(this.gameObject.GetComponent(System.Type.GetType("Event" + _eveId.ToString() + "View")));
		_umView.dispFinishMethod = null;
		_umView.DestroyBlockLayer();
	}
}
