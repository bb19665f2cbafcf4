/*
 * Attaches to each tappable object in a 2D scene. InitDisp loads the tap row for its scene, its
 * object id and the current day, and destroys the object if the item or file that row grants is
 * already owned. A tap forwards the scene and object ids to the controller's TouchEvent2d, then
 * destroys the object when its row is an item or file row.
 */
using UnityEngine;
using UnityEngine.UI;

//全2D処理用のクリックオブジェクト
public class Scene2DTouchView : MonoBehaviour {

	[SerializeField]
	private ExcelGameData.TapEvent2d _tapInfo;

	[SerializeField]
	private int _sceneId;
	[SerializeField]
	private int _objectId;

	[SerializeField]
	private MainManageController _mmc;

	private void Awake(){
		_mmc = GameObject.Find ("MainManageController").gameObject.GetComponent<MainManageController> ();
	}

	// Use this for initialization
	void Start () {
	}

	public void InitDisp(int sId){
		_sceneId = sId;

		_tapInfo = ExcelDataController.GetInstance ().GetTapEvent2D(_sceneId, _objectId, PlayerDataController.GetInstance().daysData);

		if (_tapInfo.eventType == Define.TYPE_TAP_EVENT_2D_ITEM) {
			//もし、アイテムを入手していたらオブジェクトを消す
			if (PlayerDataController.GetInstance ().CheckHasItem (_tapInfo.eventId)) {
				DestroyThis ();
			}

		} else if (_tapInfo.eventType == Define.TYPE_TAP_EVENT_2D_ARCHIVE) {
			//もし、ファイルを入手していたらオブジェクトを消す
			if (PlayerDataController.GetInstance().CheckHasFile (_tapInfo.eventId)) {
				DestroyThis ();
			}
		}
	}
		
	public void TouchThisObject(){
		Debug.Log (name);
		_mmc.emc.TouchEvent2d(_sceneId, _objectId);

		if (_tapInfo.eventType == Define.TYPE_TAP_EVENT_2D_ITEM || _tapInfo.eventType == Define.TYPE_TAP_EVENT_2D_ARCHIVE) {
			DestroyThis ();
		}
	}

	public void DestroyThis(){
		Destroy (gameObject);
	}

}
