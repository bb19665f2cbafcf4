/*
 * Relay for animation events: both methods send a FinishAnimCallBack message, with this
 * GameObject, to the object set in mngObj.
 */
using UnityEngine;

public class AnimFinishCallBackView : MonoBehaviour {
	[SerializeField]
	public GameObject mngObj;

	void Start () {
		
	}
	
	public void FinishedAnim () {
		mngObj.SendMessage ("FinishAnimCallBack",this.gameObject);
	}

	public void FinishedAnimCallBack () {
		mngObj.SendMessage ("FinishAnimCallBack",this.gameObject);
	}
}
