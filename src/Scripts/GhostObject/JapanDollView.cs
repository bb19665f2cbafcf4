using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A doll that stays for _aliveTime seconds and then plays its hide animation; when that animation
/// reports back through FinishAnimCallBack, the doll is destroyed and the event controller is asked
/// to create another doll. InitDisp caches the Animator and starts a one-second countdown
/// coroutine.
/// </summary>
public class JapanDollView : BaseGhostView {
	[SerializeField]
	private Animator _japanAnim;
	[SerializeField]
	private float _aliveTime=3f;

	public JapanDollView ()
	{
	}

	protected override void Start(){
		base.Start ();
		InitDisp ();
	}

	protected override void Update(){
		base.Update ();
	}

	protected override void InitDisp(){
		base.InitDisp ();
		cbMethod=new EventCallback(EventCollierCallBack);
		_japanAnim=GetComponent<Animator> ();
		StartCoroutine ("CoroutineDeathCount",1f);
	}

	protected override void OnTriggerEnter(Collider col){
		base.OnTriggerEnter (col);
		if (_pRangeFlg) {
		}
	}

	public void DestroyThis(){
		Destroy (gameObject);
	}

	public void EventCollierCallBack(){
	}

	public void FinishAnimCallBack(){		
		DestroyThis ();
		// Destroy takes effect at the end of the frame, so this call still runs after DestroyThis.
		_mmc.emc.StartCreateJapanDoll ();
	}

	private IEnumerator CoroutineDeathCount (float t){
		while (true) {
			yield return new WaitForSeconds (t);
			_aliveTime--;
			if (0f >= _aliveTime) {
				StopCoroutine("CoroutineDeathCount");
				// With the default of 3 this is set about 3 seconds after start; removal then
				// waits for FinishAnimCallBack.
				_japanAnim.SetBool("isHide",true);
			}
		}
	}
}
