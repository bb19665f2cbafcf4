using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Ghost811View : BaseGhostView {
	public bool moveSts;
	[SerializeField]
	private GameObject _doorObj;
	[SerializeField]
	private float _aliveTime=60f;
	[SerializeField]
	private int _tId=811;

	private float _moveSpeed=0.3f;

	public Ghost811View ()
	{
	}

	/// <summary>
	/// A ghost that creeps slowly backwards until the player comes within range, then lunges
	/// forward fast. Shortly after, it hides itself, starts terror event 812, shows the terror-face
	/// popup for that event's second step and destroys itself. If the player never comes in range,
	/// a once-per-second countdown from _aliveTime destroys it when it reaches zero.
	/// </summary>
	protected override void Start(){
		base.Start ();
		InitDisp ();
	}

	protected override void Update(){
		base.Update ();
		if (moveSts) {
			// While lunging the speed is 2.5 units per frame forward; otherwise it is 0.04 per
			// frame backwards, away from the direction it faces.
			_moveSpeed=2.5f;
			transform.position+=transform.forward*_moveSpeed;		
			transform.position=new Vector3(transform.position.x,1f,transform.position.z);
		} else {
			_moveSpeed=0.04f;
			transform.position+=transform.forward*-1f*_moveSpeed;		
			transform.position=new Vector3(transform.position.x,1f,transform.position.z);
		}
	}

	protected override void InitDisp(){
		base.InitDisp ();
		cbMethod=new EventCallback(EventCollierCallBack);
		// Ticks every second; with the default _aliveTime of 60 the ghost is destroyed after about
		// 60 seconds unless the player triggers it first.
		StartCoroutine ("CoroutineDeathCount",1f);
	}

	protected override void OnTriggerEnter(Collider col){
		base.OnTriggerEnter (col);
		if (_pRangeFlg) {
			Debug.Log ("collide player");
			moveSts = true;
			// The 0.06-second delay lets the lunge run for a few frames before the popup appears.
			Invoke ("InvokeMoveFinished", 0.06f);
		}
	}

	public void InvokeMoveFinished(){
		gameObject.transform.FindChild ("Sprite").gameObject.SetActive (false);
		// Overwrites the serialized id, so the event started and the data looked up are for 812
		// whatever the inspector held.
		_tId=812;
		_mmc.emc.StartTerrorEvent (_tId,null);
		int eId=2;
		// Event id 2 selects the second step of the event data, and tEvent is replaced so the
		// popup shows that step.
		tEvent = ExcelDataController.GetInstance().GetTerrorEventByEventId(_tId,eId);
		GameObject popup = _mmc.GetPopupFactory().CreateSceneTerrorFace ();
		popup.transform.SetParent (_mmc.canvasMainPopup.transform, false);
		popup.transform.localPosition = new Vector3 (0f, 0f, 0f);
		popup.GetComponent<SceneTerrorFaceView> ().InitDisp (tEvent.parameter,tEvent);
		DestroyThis ();
	}

	public void DestroyThis(){
		Destroy (gameObject);
	}

	public void EventCollierCallBack(){
	}

	private IEnumerator CoroutineDeathCount (float t){
		while (true) {
			yield return new WaitForSeconds (t);
			_aliveTime--;
			if (0f >= _aliveTime) {
				StopCoroutine("CoroutineDeathCount");
				DestroyThis ();
			}
			// Once the lunge has begun the countdown ends, leaving InvokeMoveFinished to destroy
			// the object.
			if (moveSts) {
				StopCoroutine("CoroutineDeathCount");
			}
		}
	}
}
