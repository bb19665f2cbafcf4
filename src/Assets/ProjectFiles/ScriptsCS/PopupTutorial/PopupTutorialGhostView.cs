/*
 * Tutorial popup tied to a ghost popup. Closing it destroys this popup and passes true to
 * ChgAttackStatus on the ghost popup's SceneTerrorFaceView.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTutorialGhostView : MonoBehaviour {

	[SerializeField]
	private GameObject _description;
	[SerializeField]
	private GameObject _gPopup;

	void Awake() {
		this._description = transform.FindChild("Frame/Description").gameObject;
	}

	void Start () {
	}

	public void InitDisp(int tId,GameObject ghostPopup){
		this._gPopup = ghostPopup;
	}

	public void ClickCloseBtn() {
		Destroy (this.gameObject);
		// Destroy takes effect at frame end, so this call still runs.
		this._gPopup.GetComponent<SceneTerrorFaceView> ().ChgAttackStatus (true);
	}
}
