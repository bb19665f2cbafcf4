/*
 * Moves a ghost forward at 1.5 units per frame and a fixed height once started, and halts it when
 * the player enters its trigger range, then shows a terror-face popup for its event. InitDisp
 * registers the popup step as the callback; InvokeStartMove turns movement on a hundredth of a
 * second after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ghost810View : BaseGhostView {
	public bool moveSts;

	public Ghost810View ()
	{
	}

	protected override void Start(){
		base.Start ();
		InitDisp ();
		Invoke ("InvokeStartMove", 0.01f);
	}

	protected override void Update(){
		base.Update ();
		if (moveSts) {
			transform.position+=transform.forward*1.5f;		
			// Resetting y to 1 after each step keeps the ghost level even if its forward vector is
			// tilted.
			transform.position=new Vector3(transform.position.x,1f,transform.position.z);
	}
	}

	protected override void InitDisp(){
		base.InitDisp ();
		cbMethod=new EventCallback(EventCollierCallBack);
	}

	protected override void OnTriggerEnter(Collider col){
		base.OnTriggerEnter (col);
		if (_pRangeFlg) {
			Debug.Log ("collide player");
			moveSts = false;
			if (cbMethod != null) {
				cbMethod ();
			}
		}
	}

	public void EventCollierCallBack(){
		// The child "Sprite" must exist; only the visible body is hidden, and the object is not
		// destroyed here.
		gameObject.transform.FindChild ("Sprite").gameObject.SetActive (false);
		GameObject popup = _mmc.GetPopupFactory().CreateSceneTerrorFace ();
		popup.transform.SetParent (_mmc.canvasMainPopup.transform, false);
		popup.transform.localPosition = new Vector3 (0f, 0f, 0f);
		popup.GetComponent<SceneTerrorFaceView> ().InitDisp (tEvent.parameter,tEvent);
	}

	public void InvokeStartMove(){
		moveSts = true;
	}
}
