/*
 * Ghost that sets the ROOM_KIDS door child to its slightly open state on start and then waits for
 * the player. When the player enters its trigger, the ghost rushes forward. 0.2 seconds later it
 * hides its sprite, starts terror event 102, shows the terror-face popup, records a result and an
 * achievement, and destroys itself. If the player never arrives, a once-per-second countdown
 * removes it after about 40 seconds. Both exits reset the door through DestroyThis.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class Ghost101View : BaseGhostView {
	public bool moveSts;
	[SerializeField]
	private float _aliveTime = 40f;
	[SerializeField]
	private GameObject _doorObj;

	private float _moveSpeed = 0.3f;

	// Use this for initialization
	protected  override void Start () {
		base.Start();
		InitDisp();
	}

	protected  override void Update () {
		base.Update();
		if (moveSts)
		{
			// Moves 0.3 units along its facing each frame, then pins the height to 1.
			gameObject.transform.position += gameObject.transform.forward * _moveSpeed;
			gameObject.transform.position = new Vector3(gameObject.transform.position.x,1.0f,gameObject.transform.position.z);
		}
	}

	protected override void InitDisp()
	{
		base.InitDisp();
		cbMethod = EventCollierCallBack; 
		StartCoroutine("CoroutineDeathCount",1f);
		_doorObj = _mmc.roomObjList[Define.ROOM_KIDS].transform.FindChild("kids_room_door_1").gameObject;
		_doorObj.GetComponent<Animator>().SetInteger("littleOpenSts",1);
	}

	protected override void OnTriggerEnter(Collider col)
	{
		base.OnTriggerEnter(col);
		if (_pRangeFlg) 
		{
			Debug.Log("collide player");
			// Checking before setting moveSts means the finish is scheduled only on the first
			// contact; later trigger entries just keep it moving.
			if (!moveSts)
			{
				Invoke("InvokeMoveFinished", 0.2f);
			}
			moveSts = true;
		}
	}
	
	public void InvokeMoveFinished()
	{
		gameObject.transform.FindChild("Sprite").gameObject.SetActive(false);
		_mmc.emc.StartTerrorEvent(102,null);
		int order = 2;
		// Order 2 of event 102 supplies the parameter and data for the face popup.
		tEvent = ExcelDataController.GetInstance().GetTerrorEventByEventId(102,order);
		GameObject popup =  _mmc.GetPopupFactory().CreateSceneTerrorFace();
		popup.transform.SetParent(_mmc.canvasMainPopup.transform, false);
		popup.transform.localPosition = new Vector3(0,0,0);
		popup.GetComponent<SceneTerrorFaceView>().InitDisp(tEvent.parameter,tEvent);

		PlayerDataController.GetInstance().SetResultReachData(1);
		AchieveManageController.GetInstance().SubmitAchievement(4);
		
		DestroyThis();
	}

	public void DestroyThis()
	{
		_doorObj.GetComponent<Animator>().SetInteger("littleOpenSts",3);
		Destroy(gameObject);
	}

	public void EventCollierCallBack()
	{
	}

	private IEnumerator CoroutineDeathCount(float t)
	{
		while (true)
		{
			yield return new WaitForSeconds(t);
			// Starting at 40 with t = 1, the count reaches 0 after about 40 ticks. Once the ghost
			// is moving, the countdown stops and InvokeMoveFinished handles removal.
			_aliveTime --;
			if (_aliveTime <= 0f)
			{
				StopCoroutine("CoroutineDeathCount");
				DestroyThis();
			}
			if(moveSts){
				StopCoroutine("CoroutineDeathCount");
			}
		}
	}
}
