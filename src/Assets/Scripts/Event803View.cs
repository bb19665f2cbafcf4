/*
 * Runs event 803 for door 61. The step list depends on whether the door is already unlocked and
 * whether the bath key is equipped. Steps can unlock the door (consuming the key), spawn a room
 * object, or show dialogs. text_next steps chain to NextEvent through the dialog callback, and the
 * component removes itself after its last step is dispatched.
 */
using UnityEngine;

public class Event803View :BaseEventView {

	private Animator _anim;
	[SerializeField]
	private int _doorId;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		_eveId = 803;
		// Must be set before CheckEventType runs on the next line, because that method reads it.
		_doorId = 61;
		_eveList = ExcelDataController.GetInstance().GetEventListByEventId(_eveId,CheckEventType());
		StartEvent();
	}
	
	// Update is called once per frame
	protected override void Update () {
		base.Update ();
	}

	private int CheckEventType()
	{
		int eType = 0;

		// A locked door gives 2 with the bath key equipped; otherwise a sound effect plays and 1
		// is used. An unlocked door gives 3.
		if(PlayerDataController.GetInstance().GetUnlockDoorData(_doorId) == false)
		{
			if (PlayerDataController.GetInstance().GetEquipHasItem() != null && PlayerDataController.GetInstance().GetEquipHasItem().itemId == Define.ITEM_BATH_KEY)
			{
				eType = 2;
			}
			else
			{
				SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("common_18",0f);
				eType = 1;
			}
		}else{
		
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
		if (_eveList.Count == (_nowOrder-1))
		{
			DestroyThisScript();
			return;
		}
		ExcelGameData.EventList eData = _eveList[_nowOrder -1];
		Debug.Log("eveData action:" + eData.action);

		PlaySoundAndVib(eData);
		
		if (eData.action.Equals("unlock_door")){
			// Records the door as unlocked, so later runs choose type 3, and removes the key from
			// the player.
			PlayerDataController.GetInstance().SetUnlockDoorData(_doorId);
			_mmc.DeleteItem(Define.ITEM_BATH_KEY);
		}else if (eData.action.Equals("create_room")){
			// The step's msg field is the identifier handed to the room factory. The new room is
			// parented under room2d at its origin.
			GameObject roomObj =  _mmc.GetRoomsFactory().CreateRoomObject(eData.msg);
			roomObj.transform.SetParent(_mmc.room2d.transform, false);
			roomObj.transform.localPosition = new Vector3(0,0,0);
		}else if (eData.action.Equals("text")){
			_mmc.umView.DispMsgDialog(eData.msg,"3D");
		}else if (eData.action.Equals("text_next")){
			_umView.DispBlockLayer();
			_mmc.umView.DispMsgDialog(eData.msg,"3D",NextEvent);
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
