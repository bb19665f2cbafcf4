/*
 * Base for touchable scene objects: Start finds the player camera, the main manager and, when it
 * exists, the UI view, while trigger enter and exit track whether the player is in range.
 * TouchThis acts only for objects tagged Item, Door, File, TapTarget or Disp2d, while the player
 * is in range and a subclass has set touchMethod; it records the equipped item id into _equipItem
 * and then calls touchMethod.
 */
using UnityEngine;

public class BaseObjectView : MonoBehaviour {
	public Camera cameraObj;
	public bool pRangeFlg;
	protected MainManageController _mmc;
	protected UIManageView _umView;
	[SerializeField]
	protected int _equipItem;

	public delegate void TouchCallback();
	public TouchCallback touchMethod;

	[SerializeField]
	public bool _isTmp;

	public BaseObjectView(){
	}

	protected virtual 	void Start () {
		cameraObj = GameObject.Find ("Player/FirstPersonCharacter").gameObject.GetComponent<Camera> ();
		_mmc = GameObject.Find("MainManageController").gameObject.GetComponent<MainManageController>();
		if (null != GameObject.Find("CanvasUI")) {
			_umView=GameObject.Find ("CanvasUI").gameObject.GetComponent<UIManageView> ();
		}
	}

	protected virtual 	void Update () {
	}

	protected virtual void OnTriggerEnter(Collider col) {
		if (col.gameObject.CompareTag("Player")) {
			pRangeFlg=true;
		}
	}

	protected virtual void OnTriggerExit(Collider col) {
		if (col.gameObject.CompareTag("Player")) {
			pRangeFlg=false;
		}
	}

	public void TouchThis () {
		if (!gameObject.CompareTag ("Item") && !gameObject.CompareTag ("Door") && !gameObject.CompareTag ("File") && !gameObject.CompareTag ("TapTarget") && !gameObject.CompareTag ("Disp2d")) {
			return;
		}
		if (!pRangeFlg) {
			return;
		}
		if (touchMethod != null) {
			
			Debug.Log ("base touch this");
			ClassHasItem equipItem = PlayerDataController.GetInstance().GetEquipHasItem();
			if(null!=equipItem){
				_equipItem = equipItem.itemId;
			}else{
				// 0 stands for no equipped item.
				_equipItem=0;
			}
			touchMethod();
		}
	}
}
