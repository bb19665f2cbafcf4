/*
 * When its animation finishes, resets the image and its Text child to white and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimRecoverMsgView : MonoBehaviour {

	void Start () {
		
	}

	public void FinishedAnim () {
		GetComponent<Image>().color=Color.white;
		transform.FindChild("Text").gameObject.GetComponent<Text>().color=Color.white;
		gameObject.SetActive (false);
	}
}
