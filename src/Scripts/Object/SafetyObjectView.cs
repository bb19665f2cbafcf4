/*
 * Looks up the main manager controller when the scene starts and receives trigger events from
 * colliders tagged Player.
 */
using UnityEngine;

public class SafetyObjectView : MonoBehaviour {
	private MainManageController _mmc;

	public SafetyObjectView (){
	}

	void Start () {
		_mmc=GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
	}

	void OnTriggerEnter(Collider col) {
		if (col.gameObject.CompareTag("Player")) {
		}
	}
}
