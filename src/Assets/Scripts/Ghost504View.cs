/*
 * Ghost that swings open the barn door of the ROOM_WAREHOUSE room at five times normal animation
 * speed, then advances the terror event 1.5 seconds later. When the object is destroyed, OnDestroy
 * closes the door and restores its animation speed to 1.
 */
using UnityEngine;
using UniRx;

public class Ghost504View : BaseGhostView {
	[SerializeField]
	private GameObject _doorObj;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		InitDisp();
	}

	protected  override void Update () {
		base.Update();
	}

	protected override void InitDisp()
	{
		base.InitDisp();
		cbMethod = EventCollierCallBack;
		_doorObj = _mmc.roomObjList[Define.ROOM_WAREHOUSE].transform.FindChild("barn_room_door").gameObject;
		_doorObj.GetComponent<Animator>().SetBool("opened",true);
		// The faster speed makes the door open quickly, and DestroyThis sets it back to 1.
		_doorObj.GetComponent<Animator>().speed = 5.0f;
		Invoke("InvokeNextEvent",1.5f);
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
	}
	
	private void OnDestroy()
	{
		DestroyThis();
	}
	public void DestroyThis()
	{
		_doorObj.GetComponent<Animator>().SetBool("opened",false);
		_doorObj.GetComponent<Animator>().speed = 1f;
		Destroy(gameObject);	
	}

	public void InvokeNextEvent()
	{
		_mmc.emc.NextTerrorEvent();	
	}
	
	public void EventCollierCallBack()
	{
	}
}
