/*
 * Forwards an animation-finished event as a FinishAnimCallBack message, with its own GameObject,
 * to its grandparent object.
 */
using UnityEngine;

public class AnimFinishCallBackEndingView : MonoBehaviour {
	[SerializeField]
	public GameObject endObj;

	void Start () {
		endObj=gameObject.transform.parent.gameObject.transform.parent.gameObject;
		
	}
	
	public void FinishedAnim () {
		endObj.SendMessage ("FinishAnimCallBack",this.gameObject);
	}
}
